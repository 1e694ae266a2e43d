/*
 * Base asset for enemy buffs and debuffs. It holds shared duration and stacking settings and
 * declares the apply and remove hooks.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Buff : ScriptableObject
{
  public List<Conditional> conditionals;
  public bool isPermanent;
  public bool canStack;
  public float duration;
  public bool refreshOnHit = true;

  public abstract void ApplyBuff(Enemy e);
  public abstract void RemoveBuff(Enemy e);
}
