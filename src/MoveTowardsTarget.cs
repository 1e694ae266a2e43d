/*
 * Glides an object toward the last attacked enemy or toward a given point: attack events set the
 * destination, and FixedUpdate closes the gap.
 */
using UnityEngine;

public class MoveTowardsTarget : MonoBehaviour
{
    public AttackHandler myAttackHandler;
    public float moveSpeed;

    private Vector3 newPos;

    void Start()
    {
        myAttackHandler = GetComponentInParent<AttackHandler>();
        myAttackHandler.onAttack += SetTarget;
        myAttackHandler.onSpecialAttack += SetTarget;
        newPos = transform.position;
    }

    void FixedUpdate()
    {
        // Each fixed step covers the fraction moveSpeed of the remaining distance, so 0.1 moves
        // 10% of the gap and 1 or more jumps straight there.
        transform.position = Vector3.Lerp(transform.position, newPos, moveSpeed);
    }

    public void SetTarget(Enemy e)
    {
        if (e == null) return;
        newPos = e.transform.position;
    }
    public void SetTarget(Vector3 pos)
    {
        newPos = pos;
    }

    private void OnDestroy()
    {
        myAttackHandler.onAttack -= SetTarget;
        myAttackHandler.onSpecialAttack -= SetTarget;
    }
}
