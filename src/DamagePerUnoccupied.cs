/*
 * Sets damage from the number of empty blessed neighbouring tiles: baseDamage plus
 * damagePerUnoccupied for each such tile. While that number is exactly six, an extra
 * DamageMultiplier is applied as well. InitializeMod clones the multiplier and starts a coroutine.
 * One frame later the coroutine subscribes to bless, paint, sell and checkpoint events, collects
 * the neighbours that are not inactive, air space, spawn, base or corrupted, and spawns one VFX
 * animator facing each. RecalculateMod then recounts on every event, sets each animator's flags,
 * and adds or removes the multiplier only when its state changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Forest/Damage Per Unoccupied, Blessed, Adjacent tile")]
public class DamagePerUnoccupied : DamageModifier, IInitializedMod, IUniqueModifier
{
    public int baseDamage;
    public int damagePerUnoccupied;
    public DamageMultiplier multiForAllUnoccupied;

    bool multiIsApplied;

    public GameObject vfxPf;

    private Dictionary<HexTile, Animator> tileDict;
    /// <summary>
    /// The hashes are computed once, so SetBool does not look up the string on each call.
    /// </summary>
    private int blessedVacantHash = Animator.StringToHash("Blessed Vacant");
    private int multiplierAppliedHash = Animator.StringToHash("Multiplier Applied");

    UpgradeHandler myUpgradeHandler;

    HexTile myTile;

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myTile = parentUpgradeHandler.GetComponentInParent<HexTile>();
        myUpgradeHandler = parentUpgradeHandler;
        multiForAllUnoccupied = Instantiate(multiForAllUnoccupied);

        myUpgradeHandler.StartCoroutine(DelayedSetup(myTile));
    }

    void RecalculateMod()
    {
        // Events can arrive before DelayedSetup has built the dictionary. Until then nothing is
        // counted.
        if (tileDict == null) return;

        int unoccupiedBlessed = 0;

        foreach (var entry in tileDict)
        {
            // A destroyed tile or VFX ends the recount early, leaving damage and the multiplier as
            // they were.
            if (entry.Key == null || entry.Value == null)
            {
                return;
            }

            HexTile tile = entry.Key;

            if (tile.isBlessed && tile.buildingTile == null)
            {
                unoccupiedBlessed++;
                entry.Value.SetBool(blessedVacantHash, true);
            }
            else
            {
                entry.Value.SetBool(blessedVacantHash, false);
            }
        }

        // Example: baseDamage 2 and damagePerUnoccupied 3 with four empty blessed neighbours gives
        // 2 + 3 * 4 = 14.
        damage = baseDamage + (damagePerUnoccupied * unoccupiedBlessed);

        // The count can reach six only if at least six neighbours survived filtering into the
        // dictionary.
        if (unoccupiedBlessed == 6)
        {
            // If the multiplier is already applied, the early return keeps it from being added a
            // second time.
            if (multiIsApplied)
            {
                return;
            }

            multiIsApplied = true;
            myUpgradeHandler.ApplyModifier(multiForAllUnoccupied);
            foreach (var entry in tileDict)
            {
                entry.Value.SetBool(multiplierAppliedHash, true);
            }
        }
        else
        {
            // RemoveModifier is called only when the multiplier was actually applied.
            if (multiIsApplied)
            {
                myUpgradeHandler.RemoveModifier(multiForAllUnoccupied);
            }
            multiIsApplied = false;

            foreach (var entry in tileDict)
            {
                entry.Value.SetBool(multiplierAppliedHash, false);
            }
        }
    }
    void SetupAnimators(List<HexTile> adjacentTiles)
    {
        tileDict = new Dictionary<HexTile, Animator>();

        for (int i = 0; i < adjacentTiles.Count; i++)
        {
            HexTile tile = adjacentTiles[i];
            // Each VFX is parented to the tower and turned to face its tile, so every animator
            // marks one direction.
            GameObject vfx = Instantiate(vfxPf, myUpgradeHandler.transform);
            vfx.transform.LookAt(tile.transform);
            Animator anim = vfx.GetComponent<Animator>();
            tileDict.Add(tile, anim);
        }
    }

    IEnumerator DelayedSetup(HexTile myTile)
    {
        // Subscriptions and the neighbour scan are put off until the frame after InitializeMod
        // ran.
        yield return null;

        TileBlesser.I.onBless += RecalculateMod;
        TileBlesser.I.onUnbless += RecalculateMod;
        TilePainter.I.onBuildingPainted += RecalculateMod;
        TowerSeller.I.onSellTower += RecalculateMod;
        TowerSeller.I.onSellGetTile += RemoveListeners;
        CheckpointLoader.I.onLoadCheckpoint += RemoveListeners;

        List<HexTile> adjacentTiles = HexGrid.inst.Neighbours(myTile);
        // Removes the tower's own tile in case Neighbours returns it.
        adjacentTiles.Remove(myTile);
        for(int i = 0; i < adjacentTiles.Count; i++)
        {
            HexTile tile = adjacentTiles[i];
            if(tile.isInactive || tile.terrainData.isAirSpace || tile.terrainData.isSpawnPoint || tile.terrainData.isBase || tile.terrainData.isCorrupted)
            {
                adjacentTiles.Remove(tile);
                // Stepping i back makes up for the removal, which shifts the later tiles down one
                // index.
                i--;
            }
        }


        SetupAnimators(adjacentTiles);

        RecalculateMod();
    }

    /// <summary>
    /// Handles the sell event. Sales of other towers' tiles are ignored.
    /// </summary>
    void RemoveListeners(HexTile tile)
    {
        if (myTile != tile) return;

        TileBlesser.I.onBless -= RecalculateMod;
        TileBlesser.I.onUnbless -= RecalculateMod;
        TilePainter.I.onBuildingPainted -= RecalculateMod;
        TowerSeller.I.onSellTower -= RecalculateMod;
        TowerSeller.I.onSellGetTile -= RemoveListeners;
    }

    /// <summary>
    /// Handles a checkpoint load, which drops the listeners whatever the tile.
    /// </summary>
    void RemoveListeners()
    {
        TileBlesser.I.onBless -= RecalculateMod;
        TileBlesser.I.onUnbless -= RecalculateMod;
        TilePainter.I.onBuildingPainted -= RecalculateMod;
        TowerSeller.I.onSellTower -= RecalculateMod;
        CheckpointLoader.I.onLoadCheckpoint -= RemoveListeners;
    }
}
