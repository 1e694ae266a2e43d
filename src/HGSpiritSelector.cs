/*
 * Lets the player hover over and click one spirit in a selection menu. Start loads the spirit's
 * saved progress and caches whether it is unlocked, and the pointer handlers all read that cached
 * flag. Hovering a locked spirit shows a locked notice, while hovering an unlocked one plays
 * particles and a sound. Selecting an unlocked spirit, when no center spirit is already selected,
 * moves the camera and swaps the selection panel for the unsealer panel. It also enables the
 * center spirit at this index and fills the tree preview and the upgrade panel.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;

public class HGSpiritSelector : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [SerializeField]
    private MoveablePanel spiritSelectPanel;
    [SerializeField]
    private MoveablePanel unsealerPanel;
    [SerializeField]
    private MenuCameraController camController;
    [SerializeField]
    private ParticleSystem hoverParticles;
    [SerializeField]
    private SpiritProgData mySpiritProgData;
    [SerializeField]
    private HGCenterSpirit HGCenterSpirit;
    [SerializeField]
    private int mySpiritIndex;
    [SerializeField]
    private GameObject lockedNotif;
    [SerializeField]
    private HGUpgradePanel upgradePanel;
    [SerializeField]
    private UpgradeTree myTree;
    [SerializeField]
    private BuildingTile mySpiritTile;
    [SerializeField]
    private HGTreePreview treePreviewer;

    //STATE
    private bool isUnlocked = false;

    private void Start()
    {
        CheckIfUnlocked();
        lockedNotif.SetActive(false);
    }
    private void CheckIfUnlocked()
    {
        // The loaded data replaces the serialized reference, and this instance is the one later
        // passed to the upgrade panel.
        mySpiritProgData = SpiritProgLoader.LoadData(mySpiritProgData);
        isUnlocked = mySpiritProgData.isUnlocked;
    }
    private void HandleSpiritSelect()
    {
        if (!isUnlocked) { return; }
        if (HGCenterSpirit.isSelected) { return; }
        camController.GoToHallowedSpirit();
        spiritSelectPanel.AnimateOut();
        unsealerPanel.AnimateIn();
        HGCenterSpirit.EnableSpirit(mySpiritIndex);
        treePreviewer.SetTree(myTree);
        
        upgradePanel.FillPanel(myTree, mySpiritProgData, I2.Loc.LocalizationManager.GetTranslation(mySpiritTile.spiritTitle));
        MasterAudio.PlaySound("HG Select");
    }
    private void HandleHover()
    {
        if (HGCenterSpirit.isSelected) { return; }
        if (!isUnlocked) 
        {
            lockedNotif.SetActive(true);
            return; 
        } 
        hoverParticles.Play();
        MasterAudio.PlaySound("HG Hover");
    }
    private void HandleHoverExit()
    {
        // The particles stop in every case, but the notice is hidden only for locked spirits,
        // since only those show it.
        hoverParticles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        if (!isUnlocked)
        {
            lockedNotif.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        HandleSpiritSelect();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        HandleHover();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HandleHoverExit();
    }
}
