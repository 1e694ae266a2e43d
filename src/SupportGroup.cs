/*
 * Pushes each support modifier's inner mod onto the buildings within this tower's range, limited
 * to one tower type when a modifier asks for it. The tile list is rebuilt whenever the range group
 * changes, a tower is sold or an exclusion is added. Each rebuild strips the mods from the old set
 * of buildings and re-applies them to the new set. Painting a tile in range applies the mods to
 * whatever building now stands there. Start wires these events, so the range group and the tile
 * must be available by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SupportGroup : ModifierGroup
{
    public List<SupportModifier> supportModifiers;
    /// <summary>
    /// Buildings that have received at least one mod; removal only touches buildings listed here.
    /// </summary>
    public List<BuildingTile> supportedSpirits = new List<BuildingTile>();

    RangeGroup rangeGroup;

    List<HexTile> tilesInRange = new List<HexTile>();

    public HexTile myTile;
    /// <summary>
    /// Tiles within this range of the own tile are dropped from the range.
    /// </summary>
    public int tileExclusionRange;
    public bool includeSelf = true;

    void Start()
    {
        rangeGroup = GetComponent<RangeGroup>();
        rangeGroup.onModifierChange += SetTilesInRange;
        SetTilesInRange();
        TilePainter.I.onPaint += CheckTile;
        TowerSeller.I.onSellTower += SetTilesInRange;
    }

    public override void HandleNewModifier(Modifier mod)
    {
        if (mod is SupportModifier supportMod)
        {
            supportModifiers.Add(supportMod);
            RadiateModifier(supportMod);
        }
        else
        {
            Debug.LogError("Error, mod is not a support mod");
        }
    }

    /// <summary>
    /// Asks each supported building still in range to remove the given mod; supportModifiers itself
    /// is not changed.
    /// </summary>
    public override void HandleModifierRemoval(Modifier mod)
    {
        for (int i = 0; i < tilesInRange.Count; i++)
        {
            if(tilesInRange[i].buildingTile != null && supportedSpirits.Contains(tilesInRange[i].buildingTile))
            {
                tilesInRange[i].buildingTile.UpgradeHandler.RemoveModifier(mod);
            }
        }
    }

    void RadiateModifier(SupportModifier supp)
    {
        BuildingTile building;
        for (int i = 0; i < tilesInRange.Count; i++)
        {
            building = tilesInRange[i].buildingTile;
            if(building != null)
            {
                // Non-specific mods go to every building; tower-specific ones go only to matching
                // tower types.
                if(!supp.isTowerSpecific || TowerMatchesType(building, supp.towerType))
                {
                    building.UpgradeHandler.ApplyModifier(supp.supportMod);
                    if (!supportedSpirits.Contains(building))
                    {
                        supportedSpirits.Add(building);
                    }
                }
            }
        }
    }

    void CheckTile(HexTile tile)
    {
        if (!tilesInRange.Contains(tile))
            return;

        if (tile.buildingTile != null)
        {
            for (int i = 0; i < supportModifiers.Count; i++)
            {
                if (!supportModifiers[i].isTowerSpecific || TowerMatchesType(tile.buildingTile, supportModifiers[i].towerType))
                {
                    tile.buildingTile.UpgradeHandler.ApplyModifier(supportModifiers[i].supportMod);
                }
            }
            
            if (!supportedSpirits.Contains(tile.buildingTile))
            {
                supportedSpirits.Add(tile.buildingTile);
            }
        }
    }

    /// <summary>
    /// Order matters: RemoveMods needs the old tile list and supportedSpirits, so both are cleared
    /// only after it runs.
    /// </summary>
    public void SetTilesInRange()
    {
        HexTile tile = myTile;
        if (tile == null)
        {
            // Without an assigned tile, the HexTile found on this object or a parent is used.
            tile = GetComponentInParent<HexTile>();
        }
        RemoveMods();
        tilesInRange.Clear();

         HexGrid.inst.TilesInRange(tile, rangeGroup.finalValue, tilesInRange);

        if(tileExclusionRange > 0)
        {
            RemoveNearbyTiles();
        }

        if(!includeSelf)
        {
            // Runs after the exclusion step, so the own tile is removed even when no exclusion is
            // set.
            tilesInRange.Remove(tile);
        }

        supportedSpirits.Clear();
        RadiateAllMods();
    }

    void RadiateAllMods()
    {
        for (int i = 0; i < supportModifiers.Count; i++)
        {
            RadiateModifier(supportModifiers[i]);
        }
    }

    void RemoveMods()
    {
        for (int i = 0; i < supportModifiers.Count; i++)
        {
            RemoveModifier(supportModifiers[i].supportMod);
        }
    }

    public void AddExcludedTiles(int range)
    {
        StartCoroutine(DelayedExclusion(range));
    }

    /// <summary>
    /// Waits until the end of the frame, then widens the exclusion cumulatively: two calls of 1
    /// give 2.
    /// </summary>
    IEnumerator DelayedExclusion(int range)
    {
        yield return new WaitForEndOfFrame();
        tileExclusionRange += range;
        SetTilesInRange();
    }

    void RemoveNearbyTiles()
    {
        HexTile tile = myTile;
        if (tile == null)
        {
            tile = GetComponentInParent<HexTile>();
        }
        var nearbyTiles = HexGrid.inst.TilesInRange(tile, tileExclusionRange);

        for (int i = 0; i < nearbyTiles.Count; i++)
        {
            tilesInRange.Remove(nearbyTiles[i]);
        }
    }
    bool TowerMatchesType(BuildingTile b, TowerType tower)
    {
        return b.myTowerType == tower;
    }
    

    /// <summary>
    /// Strips every mod from the supported buildings and drops the painter and seller
    /// subscriptions.
    /// </summary>
    void OnDestroy()
    {
        RemoveMods();
        TilePainter.I.onPaint -= CheckTile;
        TowerSeller.I.onSellTower -= SetTilesInRange;
    }
    
}
