/*
 * Base ScriptableObject for enemy abilities, each supplying a localized description.
 */
using UnityEngine;

public abstract class EnemyAbility : ScriptableObject
{
    public abstract string AbilityDesc { get; }
}
