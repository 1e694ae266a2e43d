/*
 * On hit, looks up one elemental effect on the enemy, chosen by effectToRefresh, and restarts its
 * timer; if the enemy lacks that effect, nothing happens.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Refresh an Effect")]
public class RefreshEffect : OnHitModifier
{
    [Tooltip("Add to the enum if effect is not listed.")]
    public EffectEnum effectToRefresh;

    public override void HandleHit(Enemy enemy)
    {
        Effect effect = null;

        switch (effectToRefresh)
        {
            case EffectEnum.Burning:
                effect = enemy.effectTracker.GetEffect<BurningEffect>();
                break;
            case EffectEnum.Shocked:
                effect = enemy.effectTracker.GetEffect<ShockedEffect>();
                break;
            case EffectEnum.Windy:
                effect = enemy.effectTracker.GetEffect<WindyEffect>();
                break;
            default:
                break;
        }

        if(effect != null)
        {
            effect.RefreshEffectTime();
        }
    }

    /// <summary>
    /// A value with no case in HandleHit falls to default and refreshes nothing.
    /// </summary>
    public enum EffectEnum
    {
        Burning,
        Shocked,
        Windy
    }
}
