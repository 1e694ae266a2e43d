/*
 * Finds which hex tiles lie within a tower's range and which enemies stand on them.
 * SetTilesInRange rebuilds the tile list from the RangeGroup's final value and drops tiles within
 * tileExclusionRange. It caches each remaining tile's enemy container and that container's live
 * enemy list, then registers this handler on every container. It reruns whenever range modifiers
 * change or are removed. GetEnemies merges the cached lists into one without duplicates. An
 * optional DeathInRangeListener has its listeners refreshed after each rebuild and removed on
 * destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangeHandler : MonoBehaviour
{
    public RangeGroup rangeGroup;
    public bool listensForEnemyDeaths;
    public DeathInRangeListener deathListener;
    public HexTile thisTile;
    public int tileExclusionRange;
    public List<EnemyContainer> containers = new List<EnemyContainer>();
    /// <summary>
    /// Holds references to each container's own enemy list, so enemies entering or leaving a tile
    /// show up without a rebuild.
    /// </summary>
    public List<List<Enemy>> enemyLists = new List<List<Enemy>>();
    public List<HexTile> tilesInRange = new List<HexTile>();
    public List<Enemy> enemies = new List<Enemy>();

    private void Start()
    {
        if(rangeGroup is null)
        {
            rangeGroup = GetComponent<RangeGroup>();
        }
        rangeGroup.onModifierChange += SetTilesInRange;
        rangeGroup.onRemoveMod += SetTilesInRange;
        if (thisTile is null)
        {
            thisTile = GetComponentInParent<HexTile>();
        }
        if (listensForEnemyDeaths)
        {
            deathListener = new DeathInRangeListener(this);
        }
        SetTilesInRange();
    }

    #region TileSettings

    public virtual void SetTilesInRange()
    {
        if (thisTile is null) { thisTile = GetComponentInParent<HexTile>(); }
        tilesInRange.Clear();
        
        // Fills tilesInRange in place, which is why it was cleared first.
        HexGrid.inst.TilesInRange(thisTile, rangeGroup.finalValue, tilesInRange);



        // Every tile that the grid reports within tileExclusionRange of this tile is removed from
        // the range list.
        if(tileExclusionRange > 0)
        {
            RemoveNearbyTiles();
        }

        // Unregistering from the old containers must happen before the list is cleared; otherwise
        // containers that have left range keep pointing at this handler.
        RemoveListeners();
        containers.Clear();
        enemyLists.Clear();
        for (int i = 0; i < tilesInRange.Count; i++)
        {
            var currentContainer = tilesInRange[i].enemyContainer;
            containers.Add(currentContainer);
            enemyLists.Add(currentContainer.enemies);
            
        }
        SetListeners();

        if(deathListener != null)
        {
            deathListener.SetListeners();
        }
    }

    public virtual void SetListeners()
    {
        RemoveListeners();
        for (int i = 0; i < containers.Count; i++)
        {
            if (!containers[i].rangeHandlers.Contains(this))
            {
                containers[i].rangeHandlers.Add(this);
            }
            
        }
    }

    public virtual void RemoveListeners()
    {

        for (int i = 0; i < containers.Count; i++)
        {
            containers[i].rangeHandlers.Remove(this);
        }
    }

    #endregion

    #region TargetHandling
    public event System.Action onEnemyDetected;
    public void EnemyDetected()
    {
        onEnemyDetected?.Invoke();
    }
    /// <summary>
    /// An enemy standing in several tracked lists is added once. The returned list is the reused
    /// enemies field, so a caller's copy is overwritten by the next call.
    /// </summary>
    public virtual List<Enemy> GetEnemies()
    {
        enemies.Clear();

        for (int i = 0; i < enemyLists.Count; i++)
        {
            var fetchedList = enemyLists[i];
            for (int j = 0; j < fetchedList.Count; j++)
            {
                var enemy = fetchedList[j];
                if (!enemies.Contains(enemy))
                {
                    enemies.Add(enemy);
                }
            }
        }
        

        // An empty result re-registers this handler on every tracked container.
        if (enemies.Count == 0)
        {
            //If enemy count is zero, then reset listeners
            SetListeners();
        }

        return enemies;
    }

    #endregion



    protected void RemoveNearbyTiles()
    {
        var removeTiles = HexGrid.inst.TilesInRange(thisTile, tileExclusionRange);
        for (int i = 0; i < removeTiles.Count; i++)
        {
            tilesInRange.Remove(removeTiles[i]);
        }
    }

    /// <summary>
    /// The change waits until end of frame, and exclusion ranges add up. Starting at 0, two calls
    /// with 1 give 2.
    /// </summary>
    public void AddExcludedTiles(int range)
    {
        StartCoroutine(DelayedExclusion(range));
    }
    IEnumerator DelayedExclusion(int range)
    {
        yield return new WaitForEndOfFrame();
        tileExclusionRange += range;
        SetTilesInRange();
    }

    private void OnDestroy()
    {
        RemoveListeners();
        if(deathListener != null)
        {
            deathListener.RemoveListeners();
        }
    }
}
