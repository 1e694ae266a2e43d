/*
 * Deals periodic true damage driven by a stack count. Each one-second tick of fixed time hits the
 * enemy for the current stack count, credits that damage to a tower damage tracker, plays a hit
 * effect and takes ten stacks off. The effect is removed once stacks reach zero or less.
 * Reapplying another bleed adds its stacks to this one.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class BleedEffect : Effect
{
  public int bleedStackCount;
  private float timeSinceLastTick;
  public BleedTracker trackerPf;
  private BleedTracker myTracker;
  private int stacksToRemovePerTick = 10;
  private float tickRate = 1f;

  private TowerDamageTracker myDamageTracker;

  VFX hitFx;

  public BleedEffect(Enemy _targetEnemy, int initialStackCount, BleedTracker tracker, TowerDamageTracker damageTracker)
  {
    maxTime = timeLeft;

    targetEnemy = _targetEnemy;
    bleedStackCount = initialStackCount;
    trackerPf = tracker;
    myDamageTracker = damageTracker;
    // Ticks are measured from the fixed time at creation.
    timeSinceLastTick = Time.fixedTime;
    hitFx = VFXFactory.I.bleedSet.startVFX;
  }

  public override void Countdown(float f)
  {
    if (!isCountingDown)
      return;
    // Runs every whole tick that has passed since the last one, so one late call can deal several
    // ticks. Advancing by tickRate rather than jumping to now keeps ticks on a steady schedule.
    // For example, 40 stacks deal 40, 30, 20 and 10, and the effect is then removed.
    while (bleedStackCount > 0 && (Time.fixedTime - timeSinceLastTick) > tickRate)
    {
      DealBleedDamage();
      timeSinceLastTick += tickRate;
    }
  }

  
  
  void DealBleedDamage()
  {
    var damage = targetEnemy.health.TrueDamageBy(bleedStackCount);
    myDamageTracker.IncrementDamage(damage);
    bleedStackCount -= stacksToRemovePerTick;
    
    hitFx.Play(targetEnemy.colliderModel.center,0);
    if (bleedStackCount <= 0)
    {
      RemoveEffect();
    }
  }

  public override void HandleEffectReapplication(Effect eff)
  {
    base.HandleEffectReapplication(eff);

    BleedEffect castEff = eff as BleedEffect;
    if (castEff == null)
    {
      Debug.LogError("Error: attempting to reapply a non-bleed effect to a bleed effect");
      return;
    }

    // Stacks add up, so a 30-stack bleed reapplied onto 20 remaining stacks leaves 50.
    bleedStackCount += castEff.bleedStackCount;
  }

  public override void HandleEffect()
  {
  }

  public override void EndEffect()
  {
  }
}
