/*
 * Singleton panel for the building selected on the map. PopulatePanel records the tile and
 * building, fills the current upgrade tier, resale value, targeting panel, stats, damage tracker
 * and special mover controls, then animates in while the bottom panel animates out. Each
 * UpgradeItem purchase re-runs the tier fill, sound, resale and stats, so rows switch to the
 * tree's current tier after buying. DeactivatePanel reverses the selection and runs on state
 * reset, on clicks outside the deselection group, and when an event wave starts.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DarkTonic.MasterAudio;

public class UpgradePanel : MonoBehaviour
{
    public static UpgradePanel I;

    public MoveablePanel panel;
    public List<UpgradeItem> upgradeItems =  new List<UpgradeItem>();
    public ModeCycler modeCycler;

    public BuildingTile selectedBuilding;
    public HexTile selectedTile;
    UpgradeTree selectedTree;
    public TextMeshProUGUI resaleTmp;
    public TextMeshProUGUI titleTmp;
    public MoveablePanel bottomPanel;

    [SerializeField] private TowerSeller seller;

    WaitForSeconds waitTime = new WaitForSeconds(1);

    PanelDeselectionGroup deselectionGroup;

    public SpiritSettingButtonManager settingButtonManager;

    public BeamMover beamMover;
    public TrapMover trapMover;
    public CloneMover cloneMover;
    public SniperTargetingButton sniperTargetingButton;
    public TowerDamageTrackerUI damageTracker;
    public SpiritStatPanel statPanel;

    [Header("Targeting")]
    public GameObject targetingPanel;

    private void Awake()
    {
        if (I != null)
            Destroy(gameObject);
        else
            I = this;

        // The seller on this panel becomes the shared TowerSeller instance.
        TowerSeller.I = seller;
        deselectionGroup = GetComponent<PanelDeselectionGroup>();
    }

    private void Start()
    {
        InputStateManager.onStateReset += DeactivatePanel;
        // The full reset only happens if the panel object is active at this point, because
        // DeactivatePanel returns early otherwise.
        DeactivatePanel(); //set values to null
        deselectionGroup.onGroupNotClicked += DeactivatePanel;

        for (int i = 0; i < upgradeItems.Count; i++)
        {
            upgradeItems[i].onPurchase += FillTier;
            upgradeItems[i].onPurchase += PlayUpgradeSound;
            upgradeItems[i].onPurchase += SetResaleValue; //resale value goes up when spirit is upgraded
            upgradeItems[i].onPurchase += SetStatPanel;
        }

        EventWaveManager.I.onEventWaveStart += DeactivatePanel;
    }

    /// <summary>
    /// Fills out the entire Building Options Panel
    /// </summary>
    /// <param name="tile"></param>
    /// <param name="b"></param>
    public void PopulatePanel(HexTile tile, BuildingTile b)
    {
        //clean up deselection group if it wasnt disabled
        if (selectedTile != null)
        {
            // A previous selection may have left the deselection group active; turning it off lets
            // EnableGroup below re-arm it for the new selection.
            deselectionGroup.groupIsActive = false;
        }

        //deselect the targeting on the previous tower
        if (selectedBuilding != null && selectedBuilding != b)
        {
            // Only a different previous building gets InvokeDeselected; reselecting the same one
            // goes straight to InvokeSelected at the end.
            selectedBuilding.InvokeDeselected();
        }

        bottomPanel.AnimateOut();

        selectedTile = tile;
        selectedBuilding = b;
        // The tree must be set before FillTier, which returns early on a null tree.
        selectedTree = b.UpgradeHandler.tree;

        FillTier();
        SetResaleValue();
        SetTargeting();

        titleTmp.text = I2.Loc.LocalizationManager.GetTranslation(b.spiritTitle);
        panel.AnimateIn();

        if (!deselectionGroup.groupIsActive)
            deselectionGroup.EnableGroup(.1f);
        

        damageTracker.SetTracker(b.upgradeHandler.damageTracker);

        SuperHighlighter.I.MoveTo(b.myTile);
        MasterAudio.PlaySoundAndForget("Open Upgrade Panel");

        SetStatPanel();

        //unique movers
        beamMover.SetBeamHandler(b, tile);
        trapMover.SetTrapHandler(b, tile);
        cloneMover.SetCloneHandler(b, tile);
        sniperTargetingButton.SetTargetingHandler(b, tile);

        //resale
        seller.gameObject.SetActive(b.sellable);

        //invokes the selected event
        b.InvokeSelected();
    }

    /// <summary>
    /// Handles filling out the tier to show, beings with the first tier
    /// </summary>
    private void FillTier()
    {
        if (selectedTree == null) return;

        UpgradeTier tier = selectedTree.GetCurrentTier();

        // The setting buttons are rebuilt on every fill, so after each purchase as well.
        settingButtonManager.HandleButtons(selectedBuilding);

        //fill visible upgrades from selectedUpgradeBtn one times
        int i;
        // upgradeItems needs at least as many rows as the tier has upgrades; a 3-upgrade tier with
        // 5 rows fills rows 0–2 and hides rows 3 and 4.
        for (i = 0; i < tier.upgrades.Count; i++)
        {
            upgradeItems[i].SetUpgrade(tier.upgrades[i], tier);
            upgradeItems[i].gameObject.SetActive(true);
        }

        //disables leftover upgrade buttons
        for (; i < upgradeItems.Count; i++)
        {
            upgradeItems[i].gameObject.SetActive(false);
        }
    }

    private void SetTargeting()
    {
        // The targeting panel shows only for buildings that have a targeting handler.
        if (selectedBuilding.upgradeHandler.targetingHandler == null)
        {
            targetingPanel.SetActive(false);
            return;
        }

        targetingPanel.SetActive(true);
    }

    public event System.Action onResaleRecalculated;
    private void SetResaleValue()
    {
        if (selectedBuilding == null) return;
        // The text is set before onResaleRecalculated fires, so listeners run after the new value
        // is shown.
        resaleTmp.text = selectedBuilding.GetResaleValue(true).ToString();

        onResaleRecalculated?.Invoke();
    }

    public void DeactivatePanel()
    {
        // Returning early when the panel object is inactive makes repeat calls from several events
        // do nothing.
        if (!panel.gameObject.activeSelf) return;

        //deselect tower when the panel closes
        if (selectedBuilding != null)
            selectedBuilding.InvokeDeselected();

        settingButtonManager.ClosePanel();
        panel.AnimateOut();
        // After this the selection fields are null, so SetResaleValue, SetStatPanel and FillTier
        // return early until the next PopulatePanel.
        selectedBuilding = null;
        selectedTile = null;
        selectedTree = null;

        //remove mode header
        modeCycler.targetingHandler = null;

        //remove range
        RangeHighlighter.I.ClearRange();

        //removes the subscribed listeners/td
        deselectionGroup.groupIsActive = false;

        //removes subscriber from damage tracker
        damageTracker.RemoveTracker();

        //disable highlight
        SuperHighlighter.I.DisableHighlight();

        bottomPanel.AnimateIn();
    } 

    public void OpenUpgradeTree()
    {
        // The tree does not open without a selection, while paused, or when the tree panel is
        // already open.
        if (selectedBuilding == null || Time.timeScale == 0 || UpgradeTreePanel.I.panel.gameObject.activeSelf)
            return;

        // Turning the group off keeps clicks inside the tree panel from closing this panel through
        // onGroupNotClicked.
        deselectionGroup.groupIsActive = false;

        UpgradeTreePanel.I.FillPanel(selectedBuilding);
        SpiritPreviewCamera.I.MoveTo(selectedBuilding.modelObj);
        UpgradeTreePanel.I.HighlightPurchasedUpgrades(selectedBuilding);
        // The building is told it is deselected once the tree opens, but selectedBuilding stays
        // set on this panel.
        selectedBuilding.InvokeDeselected();
    }

    private void SetStatPanel()
    {
        if (selectedBuilding == null) return;
        statPanel.HandleSpiritStats(selectedBuilding);
    }

    public void PlayUpgradeSound()
    {
        MasterAudio.PlaySoundAndForget("Generic Upgrade");
    }

    private void OnDestroy()
    {
        InputStateManager.onStateReset -= DeactivatePanel;
        EventWaveManager.I.onEventWaveStart -= DeactivatePanel;

        // Removes the same four handlers per item that Start added.
        for (int i = 0; i < upgradeItems.Count; i++)
        {
            upgradeItems[i].onPurchase -= FillTier;
            upgradeItems[i].onPurchase -= PlayUpgradeSound;
            upgradeItems[i].onPurchase -= SetResaleValue;
            upgradeItems[i].onPurchase -= SetStatPanel;
        }
    }
}
