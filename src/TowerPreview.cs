/*
 * Singleton preview panel for the building chosen in the build state. FillPreview reads
 * InputStateManager.buildingState.selectedBuilding, shows its translated name and description,
 * picks one flier-targeting indicator and animates the panel in. The panel fills on building
 * selection and hides on state reset or on exit from the build state; these subscriptions are
 * removed in OnDestroy. OpenTreePanel points the preview camera at the selected building and fills
 * the upgrade tree panel with it.
 */
using UnityEngine;
using TMPro;
using DarkTonic.MasterAudio;
using I2.Loc;

public class TowerPreview : MonoBehaviour
{
    public static TowerPreview I;
    public TextMeshProUGUI nameTmp;
    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI descTmp;
    public GameObject canTargetFliersObj;
    public GameObject canbuyTargetFliersObj;
    public GameObject canNotTargetFliersObj;

    MoveablePanel panelAnim;

    private void Awake()
    {
        // A duplicate is destroyed but still runs the subscriptions below, and its OnDestroy
        // removes them again.
        if (I != null)
            Destroy(gameObject);
        else
            I = this;

        InputStateManager.buildingState.onBuildingSelected += FillPreview;
        panelAnim = GetComponent<MoveablePanel>();
    }

    private void Start() 
    {
        InputStateManager.onStateReset += AnimateOut;
        InputStateManager.buildingState.onExitState += AnimateOut;
        // The object starts hidden once Start has subscribed the hide handlers.
        gameObject.SetActive(false);
    }

    public void FillPreview()
    {
        BuildingTile b = InputStateManager.buildingState.selectedBuilding;
        UpgradeHandler u = b.upgradeHandler;

        nameTmp.text = LocalizationManager.GetTranslation(b.spiritTitle).ToUpper();
        descTmp.text = LocalizationManager.GetTranslation(b.description);

        // A building without a targeting handler shows none of the three indicators.
        if (u.targetingHandler != null)
        {
            DetermineFlierTargeting(b, u);
        }
        else
        {
            canTargetFliersObj.SetActive(false);
            canbuyTargetFliersObj.SetActive(false);
            canNotTargetFliersObj.SetActive(false);
        }

        AnimateIn();
    }

    private void DetermineFlierTargeting(BuildingTile building, UpgradeHandler upgradeHandler)
    {
        // Checked in order: already targets fliers, else can buy flier targeting, else cannot;
        // exactly one of the three objects ends up active.
        if (upgradeHandler.targetingHandler.canTargetFliers)
        {
            canTargetFliersObj.SetActive(true);
            canbuyTargetFliersObj.SetActive(false);
            canNotTargetFliersObj.SetActive(false);
            return;
        }
        else if (building.canBuyFlierTargeting)
        {
            canTargetFliersObj.SetActive(false);
            canbuyTargetFliersObj.SetActive(true);
            canNotTargetFliersObj.SetActive(false);
            return;
        }
        else
        {
            canTargetFliersObj.SetActive(false);
            canbuyTargetFliersObj.SetActive(false);
            canNotTargetFliersObj.SetActive(true);
            return;
        }

    }

    public void AnimateIn()
    {
       panelAnim.AnimateIn();
    }

    public void AnimateOut()
    {
        panelAnim.AnimateOut();
    }

    public void OpenTreePanel()
    {
        // Nothing opens while the preview is hidden, no building is selected, or the game is
        // paused.
        if (!gameObject.activeInHierarchy || InputStateManager.buildingState.selectedBuilding == null || Time.timeScale == 0)
        {
            return;
        }

        SpiritPreviewCamera.I.MoveTo(InputStateManager.buildingState.selectedBuilding);

        //fill tree panel
        UpgradeTreePanel.I.FillPanel(InputStateManager.buildingState.selectedBuilding);
    }

    private void OnDestroy()
    {
        InputStateManager.onStateReset -= AnimateOut;
        InputStateManager.buildingState.onExitState -= AnimateOut;
        InputStateManager.buildingState.onBuildingSelected -= FillPreview;
    }

}
