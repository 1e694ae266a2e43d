/*
 * Gives an enemy a timed elemental status effect. It builds a burning, shocked or windy effect
 * from the current tier of the first tile in the matching TileTierHandler list, starts its
 * countdown and hands it to the enemy's effect tracker. RemoveBuff does nothing.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Apply Hellement")]
public class ApplyHellementDebuff : Debuff
{
  public ElementType elementType;
  public override void ApplyBuff(Enemy enemy)
  {
    Effect effect = null;
    switch (elementType)
    {
      case ElementType.Fire:
        // Fire reads two per-tier tables, extra damage and regen, from the same first fire tile,
        // both indexed by the current fire tier.
        var burnEff = TileTierHandler.I.fireTiles[0];
        var tierFire = TileTierHandler.I.fireTier;
        effect = new BurningEffect(enemy, duration,burnEff.incDamageValues[tierFire],burnEff.regenValues[tierFire]);
        break;
      case ElementType.Lightning:
        effect = new ShockedEffect(enemy, duration,TileTierHandler.I.lightningTiles[0].stats[TileTierHandler.I.lightningTier]);
        break;
      case ElementType.Wind:
        // The stored speed reduction is divided by 100, so a table value of 30 reaches the effect
        // as 0.3.
        effect = new WindyEffect(enemy, duration,TileTierHandler.I.windTiles[0].speedReductions[TileTierHandler.I.windTier] / 100f);
        break;
      // Any other element leaves effect null, so the method returns before touching countdown or
      // tracker.
      default: return;
    }

    effect.isCountingDown = true;
    enemy.effectTracker.AddEffect(effect);
  }

  public override void RemoveBuff(Enemy e)
  {
  }


}
