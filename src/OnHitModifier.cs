/*
 * Base for modifiers that act on an enemy when it's hit.
 */
using UnityEngine;

public abstract class OnHitModifier: Modifier
{
    public abstract void HandleHit(Enemy enemy);
    [HideInInspector] public OnHitGroup onHitGroup;
}
