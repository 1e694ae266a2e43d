/*
 * Adds a bonus to an enemy's damage multiplier while applied and subtracts the same amount on
 * removal. Scaling first restores the bonus captured on first use and then multiplies it, so
 * repeated scaling does not compound. For example, a default of 0.5 scaled by 2 gives 1.0, and
 * then by 0.5 gives 0.25.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Apply Increased Damage Taken Multi")]
public class DamageMultiDebuff : Debuff, IScaledDebuff
{
  [Range(0f,5f)]
  public float bonusDamageMulti;
  
  public override void ApplyBuff(Enemy e)
  {
    e.health.damageMultiplier+= bonusDamageMulti;
  }

  public override void RemoveBuff(Enemy e)
  {
    e.health.damageMultiplier-= bonusDamageMulti;
  }
  float defaultBonus;
  public bool DefaultsAreSet { get; set; }
  public void ScaleDebuff(float effectiveness)
  {
    Reset();
    bonusDamageMulti *= effectiveness;
  }

  public void Reset()
  {
    if(!DefaultsAreSet)
      GetDefaultValues();
    bonusDamageMulti = defaultBonus;
  }

  public void GetDefaultValues()
  {
    defaultBonus = bonusDamageMulti;
    DefaultsAreSet = true;
  }
}
