/*
 * Singleton that shows a building's range by asking TileHighlighter to mark hex tiles. The
 * one-argument overload reads the range from the prefab chosen in TilePaintSelector. The overload
 * taking a BuildingTile uses that building's range group and prefers the tile list of its
 * RangeHandler. It then adds the areas around a spirit-clone main tile and its clones. ClearRange
 * is subscribed to InputStateManager.onStateReset, so a state reset wipes the highlights.
 */
using System.Collections.Generic;
using UnityEngine;

public class RangeHighlighter : MonoBehaviour
{
    private GameObject turretGo;
    private int range;

    public static RangeHighlighter I;

    private void Awake()
    {
        // A second copy destroys its own GameObject and leaves the first instance in place.
        if (I != null) {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        InputStateManager.onStateReset += ClearRange;
    }

    private void GetRange()
    {
        turretGo = TilePaintSelector.I.selectedGo;

        // Expects the RangeGroup on the prefab's first child; without one the range becomes 0.
        RangeGroup rangeGroup = turretGo.transform.GetChild(0).GetComponent<RangeGroup>();

        if (rangeGroup != null)
        {
            range = rangeGroup.finalValue;
        }
        else
        {
            range = 0;
        }
    }

    public void HighlightRange(HexTile tile)
    {
        if (tile.isInactive) { return; }

        GetRange();

        List<HexTile> tileList = HexGrid.inst.TilesInRange(tile, range);
        TileHighlighter.I.Highlight(tileList);
    }

    public void ClearRange()
    {
        TileHighlighter.I.ClearAll();
        turretGo = null;
    }

    public void HighlightRange(HexTile tile, BuildingTile b)
    {
        // Clears first, so if the checks below return early, no highlight from a previous call
        // stays visible.
        ClearRange();

        if (tile.isInactive || b.UpgradeHandler.rangeGroup == null) { return; }

        // This local range hides the field, which only the one-argument overload uses.
        int range = b.UpgradeHandler.rangeGroup.finalValue;
        List<HexTile> tileList;

        RangeHandler rH = b.upgradeHandler.GetComponent<RangeHandler>();
        if (rH != null)
        {
            // Copies the list, because CheckForClones appends to it and must not grow the
            // RangeHandler's own list.
            tileList = new List<HexTile>(rH.tilesInRange);
        }
        else
        {
            tileList = HexGrid.inst.TilesInRange(tile, range);
        }

        ///this is mostly for turrets that use RetargettingProjectileStrategy!!
        CheckForClones(tile, b, tileList, range);

        TileHighlighter.I.Highlight(tileList);
    }

    /// <summary>
    /// Appends, without duplicates, the tiles within the same range of the clone main tile and of
    /// each clone tile other than the hovered one. When the hovered tile is a clone, for example,
    /// the area around the main tile and around every other clone is added. Nothing happens when
    /// there are no clones.
    /// </summary>
    private void CheckForClones(HexTile tile, BuildingTile b, List<HexTile> tiles, int range)
    {
        SpiritCloneHandler clones = b.upgradeHandler.cloneHandler;

        if (clones != null && clones.clones.Count > 0)
        {
            // When the hovered tile is the main tile, its area is already in the list.
            if (clones.mainTile != tile)
            {
                List<HexTile> mainTileTiles = HexGrid.inst.TilesInRange(clones.mainTile, range);
                for (int i = 0; i < mainTileTiles.Count; i++)
                {
                    if (!tiles.Contains(mainTileTiles[i]))
                    {
                        tiles.Add(mainTileTiles[i]);
                    }
                }
            }

            for (int i = 0; i < clones.clones.Count; i++)
            {
                if (clones.clones[i].myTile == tile) { continue; } ///skips the clone turret tile

                List<HexTile> cloneSpawnTiles = HexGrid.inst.TilesInRange(clones.clones[i].myTile, range);
                for (int j = 0; j < cloneSpawnTiles.Count; j++)
                {
                    if (!tiles.Contains(cloneSpawnTiles[j]))
                    {
                        tiles.Add(cloneSpawnTiles[j]);
                    }
                }
            }
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes from the static event so it stops calling into this destroyed instance.
        InputStateManager.onStateReset -= ClearRange;
    }

}
