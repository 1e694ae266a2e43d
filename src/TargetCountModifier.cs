/*
 * Targeting modifier that adds count targets; TargetCountGroup sums these values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Count")]
public class TargetCountModifier : TargetingModifier
{
    public int count;
}
