/*
 * Mirrors an attack handler's start and stop events onto the Animator's Attacking bool, so the
 * attack animation plays for as long as the channel lasts. The subscriptions made in Start are
 * removed in OnDestroy.
 */
using UnityEngine;

public class ChannelingAtkAnimator : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private AttackHandler atkHandler;
    int attackingHash = Animator.StringToHash("Attacking");

    void Start()
    {
        atkHandler.onStartAttacking += SetAttacking;
        atkHandler.onStopAttacking += StopAttacking;
    }

    void SetAttacking()
    {
        animator.SetBool(attackingHash, true);
    }

    void StopAttacking()
    {
        animator.SetBool(attackingHash, false);
    }

    void OnDestroy()
    {
        atkHandler.onStartAttacking -= SetAttacking;
        atkHandler.onStopAttacking -= StopAttacking;
    }
}
