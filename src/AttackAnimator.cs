/*
 * Plays a tower's attack animations with a speed fitted to its attack rate, and holds queued
 * projectiles until ReleaseProjectile launches them. Start caches each clip's length and
 * subscribes to the attack handler's stop event and the wave start and end events, all of which
 * OnDestroy removes. DetermineAnimationStyle picks a random clip index and animates it. The
 * animation sets isHoldingProj, and the next release or attack clears it. Wave start and end each
 * fire a configurable list of extra Animator triggers.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine.Utility;

public class AttackAnimator : MonoBehaviour
{
    public Animator animator;
    public AttackHandler atkHandler;
    public TowerAudio towerAudio;
    public ProjectileRetargeter retargeter;
    public ParticleSystem muzzlePs;
    public List<int> waveStartTriggerHashes;
    public List<int> waveEndTriggerHashes;
    public List<AnimationClip> atkAnimations;
    public float minAnimMulti = 0.7f;
    /// <summary>
    /// Clip lengths in seconds, in the same order as atkAnimations, so a style index selects both
    /// the clip length and the "Attack N" trigger.
    /// </summary>
    private List<float> animTimes = new List<float>();
    [SerializeField] private float animBuffer = 0.25f;
    public bool setBool;
    int attackingHash = Animator.StringToHash("Attacking");
    public List<ProjectileMovement> projMovements = new List<ProjectileMovement>();
    int animationStyles;
    bool isHoldingProj;
    int attackSpeedHash;

    void Start()
    {
        if (animator is null) animator = GetComponent<Animator>();
        if (retargeter is null) retargeter = GetComponentInParent<ProjectileRetargeter>();
        if (atkHandler != null) atkHandler.onStopAttacking += StopAttackingBool;
        DetermineAnimSpeeds();
        animationStyles = atkAnimations.Count;
        SetHashes();
        WaveManager.I.onStartWave += TriggerWaveStart;
        WaveManager.I.onEndWave += TriggerWaveEnd;
    }

    void SetHashes()
    {
        attackSpeedHash = Animator.StringToHash("Attack Speed");
    }

    /// <summary>
    /// Fires every stored wave-start trigger. The list can grow during play through
    /// AddWaveStartTrigger.
    /// </summary>
    void TriggerWaveStart()
    {
        for (int i = 0; i < waveStartTriggerHashes.Count; i++)
        {
            animator.SetTrigger(waveStartTriggerHashes[i]);
        }
    }

    void TriggerWaveEnd()
    {
        for (int i = 0; i < waveEndTriggerHashes.Count; i++)
        {
            animator.SetTrigger(waveEndTriggerHashes[i]);
        }
    }

    public void AddWaveStartTrigger(string str)
    {
        int hash = Animator.StringToHash(str);

        waveStartTriggerHashes.Add(hash);

        // A trigger added after the wave has begun is fired at once, so it still applies to the
        // current wave.
        if (WaveManager.I.waveHasStarted)
        {
            animator.SetTrigger(hash);
        }
    }

    /// <summary>
    /// End triggers are only stored and fire at the next wave end.
    /// </summary>
    public void AddWaveEndTrigger(string str)
    {
        int hash = Animator.StringToHash(str);

        waveEndTriggerHashes.Add(hash);
    }

    void DetermineAnimSpeeds()
    {
        animTimes.Clear();
        for (int i = 0; i < atkAnimations.Count; i++) animTimes.Add((atkAnimations[i]).length);
    }
    
    void AnimateAttack(int style)
    {
        // If the previous attack's projectiles were never released, they launch now, before the
        // new animation starts.
        if (isHoldingProj) ReleaseProjectile();
        // The clip is scaled so it fits the attack period, plus a buffer. For example, a 1.0 s
        // clip with secPerAtk 2 gives 0.5 + 0.25 = 0.75. A 0.6 s clip gives 0.55, which is raised
        // to minAnimMulti (0.7).
        float multi = animTimes[style] / atkHandler.secPerAtk + animBuffer;
        if (multi < minAnimMulti) multi = minAnimMulti;
        animator.SetFloat(attackSpeedHash, multi);
        // In bool mode, Attacking stays true until the handler's stop event clears it. Otherwise,
        // a per-style trigger such as "Attack 1" fires once.
        if (setBool == true)
        {
            animator.SetBool(attackingHash, true);
        }
        else animator.SetTrigger(string.Format("Attack {0}", style));
        isHoldingProj = true;
    }

    public int DetermineAnimationStyle()
    {
        // The integer Random.Range excludes its upper bound, so with three clips this returns 0, 1
        // or 2.
        int i = Random.Range(0, animationStyles);
        AnimateAttack(i);
        return i;
    }

    void StopAttackingBool()
    {
        if (setBool == true)
        {
            animator.SetBool(attackingHash, false);
        }
    }

    public void ReleaseProjectile()
    {
        for (int i = 0; i < projMovements.Count; i++)
        {
            // Retargeting is tried only when exactly one projectile is queued, it has lost its
            // target enemy, and it still has a destination other than the zero vector.
            if (projMovements.Count == 1 && projMovements[i].targetEnemy == null && projMovements[i].destination != Vector3.zero) retargeter.RetargetProjectile(projMovements[i]);

            projMovements[i].ActivateProjectile();
        }
        // Clearing the queue after activation means each queued projectile launches once.
        projMovements.Clear();
        towerAudio.PlayFireClip();
        if (muzzlePs != null) muzzlePs.Play();
        isHoldingProj = false;
    }

    void OnDestroy()
    {
        if (atkHandler != null) atkHandler.onStopAttacking -= StopAttackingBool;
        WaveManager.I.onStartWave -= TriggerWaveStart;
        WaveManager.I.onEndWave -= TriggerWaveEnd;
    }
}
