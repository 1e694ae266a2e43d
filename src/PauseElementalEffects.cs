/*
 * This freezes the countdowns of the burning, shocked and windy effects present when it starts,
 * and resumes those same instances at its end. Elemental effects added later are not paused.
 */
using UnityEngine;

public class PauseElementalEffects : Effect
{
    BurningEffect burn;
    ShockedEffect shock;
    WindyEffect windy;

    public PauseElementalEffects(Enemy _targetEnemy, float _timeLeft)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
    }

    public override void HandleEffect()
    {
        // This uses tracker, which AddEffect sets before StartEffect calls this method.
        burn = tracker.GetEffect<BurningEffect>();
        shock = tracker.GetEffect<ShockedEffect>();
        windy = tracker.GetEffect<WindyEffect>();

        if (burn != null)
        {
            burn.isCountingDown = false;
        }

        if (shock != null)
        {
            shock.isCountingDown = false;
        }

        if (windy != null)
        {
            windy.isCountingDown = false;
        }
    }

    public override void EndEffect()
    {
        if (burn != null)
        {
            burn.isCountingDown = true;
        }

        if (shock != null)
        {
            shock.isCountingDown = true;
        }

        if (windy != null)
        {
            windy.isCountingDown = true;
        }
    }    
}
