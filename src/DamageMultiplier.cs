/*
 * Holds a damage multiplier, limited to 0–10 in the Unity inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Damage/Multiplier")]
public class DamageMultiplier : Modifier
{
    [Range(0, 10)]
    public float damageMultiplier;
}
