/*
 * Data-only asset holding an attack-speed multiplier; no behaviour of its own.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/A.Spd Multiplier")]
public class AttackSpeedMultiplier : Modifier
{
    public float speedMultiplier;
}
