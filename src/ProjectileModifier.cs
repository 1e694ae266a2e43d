/*
 * Base for modifiers whose subclasses implement HandleHit for an enemy struck by a projectile.
 */
using UnityEngine;

public abstract class ProjectileModifier : Modifier
{
    public abstract void HandleHit(Enemy enemy, Projectile proj);
}
