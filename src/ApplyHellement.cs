/*
 * On hit, creates a burning, shocked or windy effect whose strength comes from the current tier of
 * that element's first tile entry. It then starts the effect's countdown and adds it to the enemy.
 * Any other element type does nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Apply Hellement")]
public class ApplyHellement : OnHitModifier
{
    public ElementType hellementType;
    public float duration;

    public override void HandleHit(Enemy enemy)
    {
        Effect effect = null;

        switch (hellementType)
        {
            case ElementType.Fire:
                BurningTileEffect body = TileTierHandler.I.fireTiles[0];
                int tier = TileTierHandler.I.fireTier;
                effect = new BurningEffect(enemy, duration, body.incDamageValues[tier], body.regenValues[tier]);
                break;
            case ElementType.Lightning:
                effect = new ShockedEffect(enemy, duration, TileTierHandler.I.lightningTiles[0].stats[TileTierHandler.I.lightningTier]);
                break;
            case ElementType.Wind:
                // The stored value is divided by 100, so 30 becomes 0.3.
                effect = new WindyEffect(enemy, duration, TileTierHandler.I.windTiles[0].speedReductions[TileTierHandler.I.windTier] / 100f);
                break;
            default:
                return;
        }

        // The countdown is switched on before the tracker receives the effect.
        effect.isCountingDown = true;
        enemy.effectTracker.AddEffect(effect);
    }
}
