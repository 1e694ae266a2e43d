/*
 * Targeting modifier with a flag for whether air targets are allowed; it is on by default.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Air Targeting")]
public class ModifyAirTargeting : TargetingModifier
{
    public bool canTargetAir = true;
}
