/*
 * Damage group that folds in the results of other damage groups, optionally including the nearest
 * one above its parent on Start. Flat values from EvaluateEnemy are summed across groups, while
 * multipliers are multiplied together. Groups can be added without duplicates or removed at
 * runtime.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombinedDamageGroup : DamageGroup
{
    //combines multiple damage groups for better flexibility of skills/ upgrades by having one tower contain a group to be included by other towers
    public bool combineParent;
    public List<DamageGroup> groupsToCombine;

    private void Start()
    {
        if (combineParent)
        {
            AddParentGroup();
        }
    }

    void AddParentGroup()
    {
        var parentGroup = transform.parent.GetComponentInParent<DamageGroup>();
        if(parentGroup == null) { return; }

        groupsToCombine.Add(parentGroup);
    }

    public void AddGroup(DamageGroup group)
    {
        if (groupsToCombine.Contains(group))
        {
            return;
        }
        groupsToCombine.Add(group);
    }

    public void RemoveGroup(DamageGroup group)
    {
        groupsToCombine.Remove(group);
    }

    public override int EvaluateEnemy(Enemy e)
    {
        int totalMod = base.EvaluateEnemy(e);

        for (int i = 0; i < groupsToCombine.Count; i++)
        {
            totalMod += groupsToCombine[i].EvaluateEnemy(e);
        }

        return totalMod;
    }

    /// <summary>
    /// Multipliers compound: a base of 1.2 with one combined group at 1.5 gives 1.8.
    /// </summary>
    public override float GetMultiplier(Enemy enemy)
    {
        float totalMul = base.GetMultiplier(enemy);

        for (int i = 0; i < groupsToCombine.Count; i++)
        {
            totalMul *= groupsToCombine[i].GetMultiplier(enemy);
        }

        return totalMul;
    }
}
