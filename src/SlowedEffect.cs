/*
 * This effect has no gameplay behaviour: starting and ending only log a deprecation warning, while
 * the slow VFX set still plays.
 */
using UnityEngine;

public class SlowedEffect : Effect
{
    private float slow = .75f;
    public SlowedEffect(Enemy _targetEnemy, float time)
    {
        timeLeft = time;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;

        vfxSet = VFXFactory.I.slowSet;
    }

    public override void HandleEffect()
    {
        Debug.LogWarning("Deprecated Slow Effect");
    }

    public override void EndEffect()
    {
        Debug.LogWarning("Deprecated Slow Effect");
    }
}
