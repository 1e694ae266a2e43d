using UnityEngine;

/// <summary>
/// Flat damage. Conditions decide which DamageGroup list it joins.
/// </summary>
[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Damage/Base Damage")]
public class DamageModifier : Modifier
{
    public int damage;
}
