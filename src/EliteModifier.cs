/*
 * Base asset for elite modifiers: two localized descriptions and a stat change.
 */
using UnityEngine;

public abstract class EliteModifier : ScriptableObject
{
    public abstract string ModDesc { get; }
    public abstract string ModDescTemp { get; }
    public abstract void ScaleElite(EnemyStats e);
}
