/*
 * Tower upgrade that adds bonusSlowStrength to the CurseApplier's base slow, or logs an error if
 * the tower has no applier.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Increase Slow Strength")]
public class IncreaseCurseSlow : TowerModifier
{
    [Range(0f, 1f)]
    public float bonusSlowStrength;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        CurseApplier applier = mono.GetComponent<CurseApplier>();

        if (applier == null)
        {
            Debug.LogError("Error: Applier not found!");
            return;
        }

        // Bonuses stack with no cap in this code. For example, 0.3 plus 0.2 gives 0.5, which
        // effectiveness 2 turns into a slow of 0.75.
        applier.baseSlowStrength += bonusSlowStrength;
    }
}
