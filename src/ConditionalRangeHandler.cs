/*
 * Range handler with a second, conditional range. Enemies on tiles in the normal range are always
 * returned, while enemies on tiles in conditionalRangeGroup's range are returned only if every
 * Conditional in conditionals holds for them. Both tile sets are rebuilt whenever their range
 * group changes. The handler registers itself with the EnemyContainer on every tile of both sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConditionalRangeHandler : RangeHandler
{
    public List<Conditional> conditionals = new List<Conditional>();
    [SerializeField] public RangeGroup conditionalRangeGroup;
    [SerializeField] public List<EnemyContainer> conditionalContainers = new List<EnemyContainer>();
    /// <summary>
    /// Holds the containers' own enemy lists rather than copies, so GetEnemies sees their current
    /// contents without rebuilding the tile set.
    /// </summary>
    public List<List<Enemy>> conditionalEnemyLists = new List<List<Enemy>>();
    List<HexTile> conditionalTilesInRange = new List<HexTile>();
    List<Enemy> potentials = new List<Enemy>();
    /// <summary>
    /// Merges both ranges, so an enemy on a tile in both ranges appears once.
    /// </summary>
    HashSet<Enemy> hashSet = new HashSet<Enemy>();
    private void Awake()
    {
        if (listensForEnemyDeaths)
        {
            deathListener = new DeathInRangeListener(this);
        }
    }

    private void Start()
    {
        rangeGroup = GetComponent<RangeGroup>();
        rangeGroup.onModifierChange += SetTilesInRange;
        rangeGroup.onRemoveMod+= SetTilesInRange;
        if (thisTile == null)
        {
            thisTile = GetComponentInParent<HexTile>();
        }
        // Subscribing to both groups keeps each tile set current when range modifiers are added or
        // removed.
        conditionalRangeGroup.onModifierChange += SetConditionalTilesInRange;
        conditionalRangeGroup.onRemoveMod += SetConditionalTilesInRange;
        
        SetTilesInRange();
        SetConditionalTilesInRange();
    }
    public void SetConditionalTilesInRange()
    {
        if (thisTile == null)
        {
            thisTile = GetComponentInParent<HexTile>();
        }
        // Listeners are removed while conditionalContainers still holds the old tiles. Clearing
        // the list first would leave this handler registered on tiles that are now out of range.
        RemoveListeners();
        conditionalContainers.Clear();
        conditionalEnemyLists.Clear();
        conditionalTilesInRange.Clear();
        // Every tile in range must carry an EnemyContainer, because its list is used directly
        // below.
        HexGrid.inst.TilesInRange(thisTile, conditionalRangeGroup.finalValue, conditionalTilesInRange);
        for (int i = 0; i < conditionalTilesInRange.Count; i++)
        {
            var container = conditionalTilesInRange[i].GetComponent<EnemyContainer>();
            conditionalContainers.Add(container);
            conditionalEnemyLists.Add(container.enemies);
        }
        SetListeners();
    }
    public override List<Enemy> GetEnemies()
    {
        enemies.Clear();
        hashSet.Clear();
        for (int i = 0; i < enemyLists.Count; i++)
        {
            var list = enemyLists[i];
            for (int j = 0; j < list.Count; j++)
            {
                var enemy = list[j];
                hashSet.Add(enemy);
            }
        }

        potentials.Clear();
        for(int i = 0; i < conditionalEnemyLists.Count;i++)
        {
            var list = conditionalEnemyLists[i];
            for(int j = 0; j < list.Count; j++)
            {
                var enemy = list[j];
                if (!potentials.Contains(enemy))
                {
                    potentials.Add(enemy);
                }
            }
        }
        // Filtering applies only to candidates from the conditional range. An enemy that is also
        // in the normal range is kept through that range even if a conditional fails.
        EvaluateConditionals(potentials);
        for(int i = 0; i < potentials.Count; i++)
        {
            hashSet.Add(potentials[i]);
        }
        if(hashSet.Count == 0)
        {
            SetListeners();
            
        }
        foreach (Enemy enemy in hashSet)
        {
            enemies.Add(enemy);
        }

        return enemies;
    }
    public override void SetListeners()
    {
        RemoveListeners();
        for (int i = 0; i < containers.Count; i++)
        {
            // The Contains checks prevent double registration for a tile that is in both ranges.
            if (!containers[i].rangeHandlers.Contains(this))
            {
                containers[i].rangeHandlers.Add(this);
            }
        }
        for (int i = 0; i < conditionalContainers.Count; i++)
        {
            if (!conditionalContainers[i].rangeHandlers.Contains(this))
            {
                conditionalContainers[i].rangeHandlers.Add(this);
            }
        }
    }
    public override void RemoveListeners()
    {
        for (int i = 0; i < containers.Count; i++)
        {
            containers[i].rangeHandlers.Remove(this);
        }
        for (int i = 0; i < conditionalContainers.Count; i++)
        {
            conditionalContainers[i].rangeHandlers.Remove(this);
        }
    }

    void EvaluateConditionals(List<Enemy> enemies)
    {
        for (int i = 0; i < conditionals.Count; i++)
        {
            for (int j = 0; j < enemies.Count; j++)
            {
                // An enemy must pass every conditional, and failing any one removes it. The j--
                // revisits the slot the next enemy shifted into.
                if (!conditionals[i].ConditionFulfilled(enemies[j]))
                {
                    enemies.Remove(enemies[j]);
                    j--;
                }
            }
        }
    }
}
