/*
 * True when the enemy's presence in DeathCloudManager's count table matches conditionType, so a
 * false conditionType inverts the test.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Conditional", menuName = "Conditionals/In a Death Cloud")]
public class InDeathCloudCondition : Conditional
{
    public override bool ConditionFulfilled(Enemy enemy)
    {
        return DeathCloudManager.I.dict.ContainsKey(enemy) == conditionType;
    }
}
