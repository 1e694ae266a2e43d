/*
 * Shop button for one buyable tile: it shows the tile's soul cost, turns the cost red when the
 * player's souls fall short, and on click selects the building prefab for placement. The cost text
 * refreshes when difficulty is applied, and the colour refreshes on every change to souls. Hover
 * and deselection tween the button's size, and deselection also runs when the building state
 * exits.
 */
using UnityEngine;
using TMPro;
using DarkTonic.MasterAudio;

public class TowerButton : MonoBehaviour
{
    public IBuyableTile thisTile;
    public GameObject buildingPrefab;
    public TextMeshProUGUI costTmp;
    public RectTransform rt;
    public GameObject outlineGo;

    public float selectedPos;
    public float deselectedPos;

    public Vector3 selectedScale;
    public Vector3 deselectedScale;

    private Resource souls;
    private BuildingState buildingState;

    Vector3 pop = new Vector3(1.1f, 1.1f, 1.1f);

    //audio and vfx timing
    WaitForSeconds clipLength = new WaitForSeconds(.5f);
    [SerializeField] AudioClip selectClip;
    

    private void Awake() 
    {
        // The buyable tile is looked up on this object or its children.
        thisTile = GetComponentInChildren<IBuyableTile>();
        buildingState = InputStateManager.buildingState;
        buildingState.onExitState += HandleDeselection;

    }

    private void Start() 
    {
        souls = ResourceManager.I.souls;
        souls.OnChange += DetermineTextColor;
        DifficultyManager.I.onDifficultyApplied += FillCostText;
        FillCostText();
    }
    

    private void FillCostText()
    {
        costTmp.text = thisTile.SoulCost.ToString();

        DetermineTextColor();
    }

    private void DetermineTextColor()
    {
        // Equal counts as affordable, so 10 souls against a cost of 10 shows white and 9 shows
        // red.
        if (souls.Count < thisTile.SoulCost)
        {
            costTmp.color = Color.red;
            return;
        }

        costTmp.color = Color.white;
    }

    #region Selection Hanlding

    public void HandleSelection()
    {
        // Clicks are ignored while element choices are pending, the button is hidden, the game is
        // paused, or the input state cannot be reset.
        if (
            HellementCreationHandler.I.awaitingChoices
            || !gameObject.activeInHierarchy
            || Time.timeScale == 0
            || !InputStateManager.resettable
        )
        {
            return;
        }

        TilePaintSelector.I.SelectTile(buildingPrefab);
        MasterAudio.PlaySoundAndForget("UI Spirit Select");

        // Only a BuildingTile is passed to the building state; any other buyable tile is still
        // handed to the paint selector and outlined.
        BuildingTile b = thisTile as BuildingTile;
        if (b != null) buildingState.SetSelectedBuilding(b);
        outlineGo.SetActive(true);
    }

    public void HandleDeselection()
    {
        // Ignoring time scale lets the size tween finish while the game is paused at timeScale 0.
        LeanTween.size(rt, deselectedScale, .05f).setEaseInOutCirc().setIgnoreTimeScale(true);
        outlineGo.SetActive(false);
    }

    public void HandleHoverEnter()
    {
        LeanTween.size(rt, selectedScale, .05f).setEaseInOutCirc().setIgnoreTimeScale(true);
    }

    public void HandleHoverExit()
    {
        LeanTween.size(rt, deselectedScale, .05f).setEaseInOutCirc().setIgnoreTimeScale(true);
        outlineGo.SetActive(false);
    }

    private void OnDestroy() 
    {
        buildingState.onExitState -= HandleDeselection;
        DifficultyManager.I.onDifficultyApplied -= FillCostText;
    }

    #endregion
}
