/*
 * This is the base for timed enemy effects. EffectTracker sets tracker, calls StartEffect, which
 * runs HandleEffect, then the start VFX, then onStartEffect, and ticks Countdown. Once timeLeft
 * drops below zero, RemoveEffect runs EndEffect, the end VFX and onEndEffect, then drops the
 * effect from the tracker's list.
 */
using UnityEngine;

public abstract class Effect
{
    public Enemy targetEnemy;
    public EffectTracker tracker;

    public float maxTime;
    public float timeLeft;

    public VFXSet vfxSet;

    public abstract void HandleEffect();
    public abstract void EndEffect();

    /// <summary>
    /// When this is false, Countdown leaves timeLeft frozen, which PauseElementalEffects uses.
    /// </summary>
    public bool isCountingDown = true;
    
    public Effect()
    {

    }

    public Effect(Enemy _targetEnemy, float _timeLeft)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
    }
    
    public virtual void Countdown(float f)
    {
        if (!isCountingDown) return;

        timeLeft -= f;

        if (timeLeft < 0)
        {
            RemoveEffect();
        }
    }

    public event System.Action onStartEffect;
    public void StartEffect()
    {
        HandleEffect();
        StartVFX();
        onStartEffect?.Invoke();
    }

    public virtual void HandleEffectReapplication(Effect eff)
    {
        RefreshEffectTime(eff.timeLeft);
    }

    /// <summary>
    /// Zero means refresh to maxTime. Time is only ever extended: with 2 left, a refresh of 5 gives
    /// 5, but a refresh of 1 keeps 2.
    /// </summary>
    public virtual void RefreshEffectTime(float time = 0)
    {
        if (time == 0)
        {
            time = maxTime;
        }

        if (timeLeft < time)
        {
            timeLeft = time;
        }
    }


    public event System.Action onEndEffect;
    public void RemoveEffect()
    {
        EndEffect();
        EndVFX();
        onEndEffect?.Invoke();
        // This needs tracker to be set, which AddEffect does before StartEffect runs.
        tracker.activeEffects.Remove(this);
    }

    private void StartVFX()
    {
        if (vfxSet == null) return;

        VFXHandler h = targetEnemy.colliderModel.vfxHandler;

        Transform t = h.vfxTransform;

        if (vfxSet.startVFX != null)
        {
            vfxSet.startVFX.Play(t);
        }

        if (vfxSet.whileVFX != null)
        {
            // A duration of -1 makes the visual loop, and it is stopped through onEndEffect when
            // the effect is removed.
            VFX v = vfxSet.whileVFX.Play(t, -1f);

            onEndEffect += v.EndVfx;
        }
    }

    private void EndVFX()
    {
        if(vfxSet == null) return; 

        VFXHandler h = targetEnemy.colliderModel.vfxHandler;

        Transform t = h.vfxTransform;

        if (vfxSet.endVFX != null)
        {
            vfxSet.endVFX.Play(t);
        }
    }
}
