/*
 * Singleton that holds the prefab chosen for placement and its ITileType, and switches input to
 * the building state whenever the selection changes. At Start it selects plains and then switches
 * straight to the selecting state, so play begins outside building mode with plains still
 * selected.
 */
using UnityEngine;

public class TilePaintSelector : MonoBehaviour
{
    public GameObject plains;
    public GameObject selectedGo;
    public ITileType selectedTileType;

    public static TilePaintSelector I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        SelectTile(plains);
        
        InputStateManager.SwitchStateTo(InputStateManager.selectingState);
        InputStateManager.resettable = true;
    }

    public void SelectTile(GameObject tile)
    {
        selectedGo = tile;
        selectedTileType = tile.GetComponent<ITileType>();

        InputStateManager.SwitchStateTo(InputStateManager.buildingState);
    }
}
