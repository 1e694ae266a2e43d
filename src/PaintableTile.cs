/*
 * Forwards clicks and pointer hover on a hex tile to whichever input state InputStateManager
 * currently holds, so the same tile acts differently under each tool.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PaintableTile : MonoBehaviour, IClickable, IPointerEnterHandler, IPointerExitHandler
{
    HexTile tile;

    private void Awake() {
        // Cached in Awake so the tile is set before any pointer event arrives.
        tile = GetComponent<HexTile>();
    }

    public void onClickAction() => InputStateManager.currentState.ClickAction(tile);

    public void OnPointerEnter(PointerEventData eventData) => InputStateManager.currentState.HoverEnterAction(tile);
    public void OnPointerExit(PointerEventData eventData) => InputStateManager.currentState.HoverExitAction(tile);
}
