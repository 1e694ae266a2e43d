/*
 * Base asset for tower abilities: shared settings for icon, sound, a cooldown counted in attacks
 * or seconds, and auto-cast rules; Cast returns whether the ability actually fired.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Ability : ScriptableObject
{
    public string abilityName;
    public Sprite abilityIcon;

    public bool playSound;
    public string soundName;

    public AbilityCooldownType cooldownType;
    public int attackCount;
    public float timer;

    public AutoCastType autoCastType;
    public int minEnemies;

    public abstract bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster);

    public enum AutoCastType { Asap, MinEnemiesInRange, MinEnemiesOnScreen }
}
