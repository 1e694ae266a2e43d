/*
 * Base for modifiers acting on a landed projectile and the enemy it hit, which may be null.
 */
using UnityEngine;

public abstract class AfterEffectModifier : Modifier
{
    public abstract void HandleAfterEffect(Projectile proj, Enemy enemy);
}
