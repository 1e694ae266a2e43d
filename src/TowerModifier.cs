/*
 * Abstract base for modifiers that act on a tower's components through the MonoBehaviour passed
 * in.
 */
using UnityEngine;

public abstract class TowerModifier : Modifier
{
    public abstract void HandleTowerMod(MonoBehaviour mono);
}
