/*
 * Floating element chooser that remembers one tile and reports that tile with the picked element
 * through onTypeSelected. MoveTo must run first, and after DisableSelector the stored tile is
 * null.
 */
using UnityEngine;

public class HellementTypeSelector : MonoBehaviour
{
    private HexTile selectedTile;

    public void MoveTo(HexTile tile)
    {
        selectedTile = tile;
        transform.position = tile.transform.position;
        gameObject.SetActive(true);
    }

    public void SelectFire()
    {
        SelectHellement(ElementType.Fire);
    }

    public void SelectLightning()
    {
        SelectHellement(ElementType.Lightning);
    }
    public void SelectWind()
    {
        SelectHellement(ElementType.Wind);
    }

    private void SelectHellement(ElementType type)
    {
        onTypeSelected?.Invoke(selectedTile, type);
    }

    public void DisableSelector()
    {
        selectedTile = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Subscribers receive the tile set by the latest MoveTo.
    /// </summary>
    public HellementTypeSelection onTypeSelected;
    public delegate void HellementTypeSelection(HexTile tile, ElementType type);
}
