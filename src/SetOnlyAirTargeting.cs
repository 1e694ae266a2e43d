/*
 * Targeting modifier holding a flag, off by default, for limiting the spirit to flying targets.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Set Only Targets Fliers")]
public class SetOnlyAirTargeting : TargetingModifier
{
    public bool spiritOnlyTargetsFliers = false;
}
