/*
 * Data-only attack-speed asset; the Range attribute keeps the multiplier between 0 and 3 in the
 * Inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/A.Spd Modifier")]
public class AttackSpeedModifier : Modifier
{
    public AttackSpeedType speedType;
    public AttackSpeedMultiType multiType;

    public float attacksPerSecond;
    [Range(0, 3)]
    public float multiplier;
}
