/*
 * Registers the enemy with the death mark manager while the debuff is on and unregisters it on
 * removal.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Death Mark")]
public class DeathMarkDebuff : Debuff
{
  public override void ApplyBuff(Enemy e)
  {
    DeathMarkManager.I.AddEnemy(e);
  }

  public override void RemoveBuff(Enemy e)
  {
    DeathMarkManager.I.RemoveEnemy(e);
  }
}
