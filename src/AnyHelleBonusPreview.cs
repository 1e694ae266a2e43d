/*
 * On hover, fills the shared hellement bonus panel with the preview tile's building upgrade tree
 * for this element type, and leaving hides the panel. Nothing is shown when the tile has no
 * building tile.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnyHelleBonusPreview : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private NewHellementPreview prev;

    public ElementType myEleType;
    public void OnPointerEnter(PointerEventData eventData)
    {
        var tile = prev.myTile.buildingTile;

        if (tile == null)
            return;

        CanvasPanelManager.I.hellementBonusPanel.FillPanel(tile.upgradeHandler.tree, myEleType);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CanvasPanelManager.I.hellementBonusPanel.DisablePanel();
    }
}
