/*
 * Shows a preview icon and arrow for one element's placement bonus while a building is selected in
 * the building input state, and hides them when that state exits. The icon comes from the selected
 * building's upgrade tree.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlacementBonusUI : MonoBehaviour
{
    [SerializeField]
    ElementType elementType;
    [SerializeField]
    GameObject previewIconObj;
    [SerializeField]
    GameObject arrowObj;
    public Image iconImage;
    BuildingTile buildingTile;

    void Start()
    {
        // Subscribes once at Start; OnDestroy removes the same handlers.
        BuildingState buildingState = InputStateManager.buildingState;
        buildingTile = buildingState.selectedBuilding;
        buildingState.onBuildingSelected += EnablePreview;
        buildingState.onExitState += DisablePreview;
    }

    public void EnablePreview()
    {
        previewIconObj.SetActive(true);
        arrowObj.SetActive(true);
        FillIcon();
    }

    void DisablePreview()
    {
        previewIconObj.SetActive(false);
        arrowObj.SetActive(false);
    }
    
    void FillIcon()
    {
        // Reads the selection at call time rather than the building cached in Start.
        UpgradeTree upgradeTree = InputStateManager.buildingState.selectedBuilding.upgradeHandler.tree;
        // An element without a case keeps the previous sprite.
        switch (elementType)
        {
            case ElementType.Fire:
                iconImage.sprite = upgradeTree.fireSprite;

                break;

            case ElementType.Lightning:
                iconImage.sprite = upgradeTree.lightningSprite;
                break;

            case ElementType.Wind:
                iconImage.sprite = upgradeTree.windSprite;
                break;
        }
    }

    private void OnDestroy()
    {
        BuildingState buildingState = InputStateManager.buildingState;
        buildingState.onBuildingSelected -= EnablePreview;
        buildingState.onExitState -= DisablePreview;
    }
}
