/*
 * Component form of a timed spawn buff: once EnemyAnimator reports the spawn, it applies the buff
 * with optional VFX, waits buffDuration and removes the buff.
 */
using System.Collections;
using UnityEngine;

public abstract class SpawnBuff : MonoBehaviour
{
    [Header("VFX")]
    public VFX applyVfx;
    public VFX activeVfx;
    public VFX removeVfx;
    [Header("Buff Settings")]
    public float buffDuration;
    
    private WaitForSeconds buffWait;
    private WaitForEndOfFrame frameWait = new WaitForEndOfFrame();

    private EnemyAnimator enemyAnimator;

    private void Start()
    {
        // Cached once at Start, so changing buffDuration later alters only the VFX lifetimes, not
        // the wait.
        buffWait = new WaitForSeconds(buffDuration);
        enemyAnimator = GetComponent<EnemyAnimator>();
        // Needs an EnemyAnimator on the same object; OnDestroy unsubscribes this handler.
        enemyAnimator.onSpawned += BeginBuff;
    }

    private void BeginBuff()
    {
        StartCoroutine(StartBuffTimer());
    }

    private IEnumerator StartBuffTimer()
    {
        // Defers to the end of the spawn frame before applying.
        yield return frameWait;
        if (applyVfx != null) { applyVfx.Play(transform, buffDuration); }
        ApplyBuff();
        if (activeVfx != null) { activeVfx.Play(transform, buffDuration); }
        yield return buffWait;
        RemoveBuff();
        if (removeVfx != null) { removeVfx.Play(transform, buffDuration); }
    }

    private void OnDestroy()
    {
        enemyAnimator.onSpawned -= BeginBuff;
    }

    public abstract void ApplyBuff();
    public abstract void RemoveBuff();
}
