/*
 * Data-only asset holding a radius amount to add; it has no behaviour.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/AoE Modifier")]
public class AoeModifier : Modifier
{
    public float radiusToAdd;
}
