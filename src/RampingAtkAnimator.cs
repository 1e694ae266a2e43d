/*
 * Mirrors a ramping attack handler onto the Animator's Attacking bool. Any attack sets it true,
 * and both stopping and entering cooldown set it false. The subscriptions made in Start are
 * removed in OnDestroy.
 */
using UnityEngine;

public class RampingAtkAnimator : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private RampingAttackHandler atkHandler;
    int attackingHash = Animator.StringToHash("Attacking");

    void Start()
    {
        atkHandler.onAttack += SetAttacking;
        atkHandler.onStopAttacking += StopAttacking;
        atkHandler.onCooldown += StopAttacking;
    }

    /// <summary>
    /// The attacked enemy is ignored. Only the fact that an attack happened matters here.
    /// </summary>
    void SetAttacking(Enemy e)
    {
        animator.SetBool(attackingHash, true);
    }

    void StopAttacking()
    {
        animator.SetBool(attackingHash, false);
    }

    void OnDestroy()
    {
        atkHandler.onAttack -= SetAttacking;
        atkHandler.onStopAttacking -= StopAttacking;
        atkHandler.onCooldown -= StopAttacking;
    }
}
