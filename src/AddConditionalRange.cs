/*
 * Registers this asset's conditionals with the tower's conditional range handler and its targeting
 * handler, then adds conditionalRange to the conditional range group.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Add Conditional Range")]
public class AddConditionalRange : TowerModifier
{
    public RangeModifier conditionalRange;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        ConditionalRangeHandler conditions = mono.GetComponent<ConditionalRangeHandler>();
        TargetingHandler targeting = mono.GetComponent<TargetingHandler>();
        // With no conditionals, nothing is registered and the range modifier is not added either.
        if (conditionals.Count == 0)
        {
            Debug.LogError("Error: No conditionals on this conditional range mod!");
            return;
        }
        // Each conditional goes into both lists, which keeps the two lists in step.
        for (int i = 0; i < conditionals.Count; i++)
        {
            conditions.conditionals.Add(conditionals[i]);
            targeting.fullyAllowed.Add(conditionals[i]);
        }
        conditions.conditionalRangeGroup.AddModifier(conditionalRange);
    }
}
