/*
 * Attack-speed group whose flat rates and multiplier also include those of the other groups in
 * groupsToCombine. On Start it adds the nearest AttackSpeedGroup above its parent and recomputes
 * whenever that group does. OnDestroy detaches the handler from every listed group.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombinedAttackSpeedGroup : AttackSpeedGroup
{
    public List<AttackSpeedGroup> groupsToCombine;

    private void Start()
    {
        AddParentGroup();
    }

    void AddParentGroup()
    {
        // The search starts at transform.parent so that it skips this object's own component,
        // which is itself an AttackSpeedGroup.
        var parentGroup = transform.parent.GetComponentInParent<AttackSpeedGroup>();
        if (parentGroup == null) { return; }

        groupsToCombine.Add(parentGroup);
        parentGroup.onValueRecalculated += RecalculateValue;
        RecalculateValue();
    }

    public override float GetAttacksPerSecond()
    {

        float attackRate = base.GetAttacksPerSecond();

        for (int i = 0; i < groupsToCombine.Count; i++)
        {
            attackRate += groupsToCombine[i].GetAttacksPerSecond();
        }

        return attackRate;
    }

    public override float GetMultiplier()
    {
        // Starts at 0, not 1, and sums the other groups' multipliers. Two groups at 1.0 give 2.0
        // before this group's own terms apply, in list order as in the base class.
        float attackRate = 0;

        for(int i = 0; i < groupsToCombine.Count; i++)
        {
            attackRate += groupsToCombine[i].GetMultiplier();
        }

        for (int i = 0; i < modifiers.Count; i++)
        {
            if (modifiers[i].speedType == AttackSpeedType.Multiplier)
            {
                if (modifiers[i].multiType == AttackSpeedMultiType.Additive)
                {
                    attackRate += modifiers[i].multiplier;
                }
                else if (modifiers[i].multiType == AttackSpeedMultiType.Multiplier)
                {
                    attackRate *= (1 + modifiers[i].multiplier);
                }
            }
        }

        return attackRate;
    }

    private void OnDestroy()
    {
        //unsubscribe from groups to avoid errors on class deletion
        for(int i = 0; i < groupsToCombine.Count; i++)
        {
            groupsToCombine[i].onValueRecalculated -= RecalculateValue;
        }
    }
}
