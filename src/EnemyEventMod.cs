/*
 * Base for enemy event mods: ModIsValid prepares the mod's values, then ApplyEnemyMod and
 * ClearEnemyMod switch its effect on and off.
 */
using UnityEngine;

public abstract class EnemyEventMod : ScriptableObject
{
    public abstract string ModDesc{get;}

    [HideInInspector]
    public string myModTitle;

    [HideInInspector]
    public Sprite myModSprite;

    public abstract void ApplyEnemyMod();

    public abstract void ClearEnemyMod();

    public abstract bool ModIsValid();
}
