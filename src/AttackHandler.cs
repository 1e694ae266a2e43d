/*
 * Drives a tower's basic attack loop. When the range reports an enemy, a coroutine repeatedly asks
 * RangeHandler for enemies, narrows them with TargetingHandler, fires a projectile at each chosen
 * target and then waits one attack interval. The loop ends itself when no target remains and
 * starts again on the next detection. Attack speed is copied from AttackSpeedGroup at start and
 * whenever that group recalculates, and the four events let other components follow the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackHandler : MonoBehaviour
{
    public RangeHandler rangeHandler;
    protected TargetingHandler targetingHandler;
    protected ProjectileHandler projectileHandler;
    public AttackSpeedGroup attackSpeedGroup;

    public Coroutine attackCo;

    public float secPerAtk;

    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();

    public AttackAnimator attackAnimator;

    [Space]
    public bool overrideAtkAnim;
    public Transform projStartOverrideT;
    public int projStartOverride;

    public TowerAudio towerAudio;

    /// <summary>
    /// Each reference is looked up on this object first and then on its parents, so the handler can
    /// sit on a child of the tower. SetListeners runs here, so the range handler and speed group
    /// must already be found at this point.
    /// </summary>
    private void Awake()
    {
        if (rangeHandler == null)
            rangeHandler = GetComponent<RangeHandler>();

        if (targetingHandler == null)
            targetingHandler = GetComponent<TargetingHandler>();

        if (projectileHandler == null)
            projectileHandler = GetComponent<ProjectileHandler>();

        if (attackSpeedGroup == null)
            attackSpeedGroup = GetComponent<AttackSpeedGroup>();

        if (towerAudio == null)
            towerAudio = GetComponent<TowerAudio>();

        if (rangeHandler == null)
            rangeHandler = GetComponentInParent<RangeHandler>();

        if (targetingHandler == null)
            targetingHandler = GetComponentInParent<TargetingHandler>();

        if (projectileHandler == null)
            projectileHandler = GetComponentInParent<ProjectileHandler>();

        if (attackSpeedGroup == null)
            attackSpeedGroup = GetComponentInParent<AttackSpeedGroup>();

        if (towerAudio == null)
            towerAudio = GetComponentInParent<TowerAudio>();

        SetListeners();
    }

    protected virtual void Start()
    {
        SetAttackSpeed();
        StartAttacking();
    }

    public void SetAttackSpeed()
    {
        secPerAtk = attackSpeedGroup.secondsPerAttack;
    }

    public event System.Action onStartAttacking;

    /// <summary>
    /// The attackCo guard keeps repeated detection events from running two loops at once.
    /// </summary>
    public virtual void StartAttacking()
    {
        if (attackCo != null)
            return;

        attackCo = StartCoroutine(DelayAttack());

        onStartAttacking?.Invoke();
    }

    public event System.Action onStopAttacking;

    /// <summary>
    /// The first attack waits for the end of the frame. The interval counts physics steps as 0.02
    /// seconds each: secPerAtk 0.5 gives 25 steps between attacks. When Attack finds nothing, the
    /// coroutine clears attackCo and raises onStopAttacking, so a later detection can start a fresh
    /// loop.
    /// </summary>
    public virtual IEnumerator DelayAttack()
    {
        yield return new WaitForEndOfFrame();

        while (true)
        {
            if (!Attack())
            {
                if (attackCo != null)
                {
                    StopCoroutine(attackCo);
                    attackCo = null;

                    onStopAttacking?.Invoke();
                }

                yield break;
            }

            for (float f = 0; f < secPerAtk; f += 0.02f)
            {
                yield return fixedWait;
            }
        }
    }

    public void StopAttacking()
    {
        if (attackCo != null)
        {
            StopCoroutine(attackCo);
            attackCo = null;

            onStopAttacking?.Invoke();
        }
    }

    public delegate void AttackEvent(Enemy e);
    public event AttackEvent onAttack;

    /// <summary>
    /// Returns false when no enemy is in range or targeting keeps none, and that ends the loop.
    /// With overrideAtkAnim, projectiles skip the animator and the fire clip is played here.
    /// Otherwise one animation style is picked and shared by every projectile of this attack. When
    /// projStartOverrideT is set, it supplies the launch position in both paths.
    /// </summary>
    public virtual bool Attack()
    {
        List<Enemy> enemies = rangeHandler.GetEnemies();

        if (enemies.Count == 0)
            return false;

        List<Enemy> results = targetingHandler.GetTargetFrom(enemies);

        if (results.Count == 0)
            return false;

        if (overrideAtkAnim)
        {
            for (int i = 0; i < results.Count; i++)
            {
                if (projStartOverrideT != null)
                {
                    projectileHandler.ProjectileTo(results[i], null, 0, projStartOverrideT.position);
                }
                else
                {
                    projectileHandler.ProjectileTo(results[i], null, projStartOverride);
                }
            }

            towerAudio.PlayFireClip();
        }
        else
        {
            int atkIndex = 0;

            if (attackAnimator != null)
                atkIndex = attackAnimator.DetermineAnimationStyle();

            for (int i = 0; i < results.Count; i++)
            {
                if (projStartOverrideT != null)
                {
                    projectileHandler.ProjectileTo(results[i], attackAnimator, atkIndex, projStartOverrideT.position);
                }
                else
                {
                    projectileHandler.ProjectileTo(results[i], attackAnimator, atkIndex);
                }
            }
        }

        // Listeners receive only the first target, even when several were fired at.
        onAttack?.Invoke(results[0]);

        return true;
    }

    public event AttackEvent onSpecialAttack;

    /// <summary>
    /// Fires at one given enemy without range or targeting checks, and needs attackAnimator to be
    /// set. overrideTriggerOnTarget is set for this shot.
    /// </summary>
    public void SpecialAttack(Enemy e)
    {
        int atkIndex = attackAnimator.DetermineAnimationStyle();

        projectileHandler.ProjectileTo(e, attackAnimator, atkIndex, null, overrideTriggerOnTarget: true);

        onSpecialAttack?.Invoke(e);
    }

    #region Events
    public virtual void SetListeners()
    {
        attackSpeedGroup.onValueRecalculated += SetAttackSpeed;
        rangeHandler.onEnemyDetected += StartAttacking;
    }

    /// <summary>
    /// Removes the subscriptions made in SetListeners, so the groups stop calling into a destroyed
    /// handler.
    /// </summary>
    private void OnDestroy()
    {
        rangeHandler.onEnemyDetected -= StartAttacking;
        attackSpeedGroup.onValueRecalculated -= SetAttackSpeed;
    }
    #endregion
}
