/*
 * Data-only modifier holding a damage multiplier that the inspector limits to 0..1.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Damage/Reduced Damage Multiplier")]
public class ReducedDamageMultiplier : Modifier
{
    [Range(0, 1)]
    public float reducedDamageMultiplier;

}
