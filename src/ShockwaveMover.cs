/*
 * Moves the shockwave in local space from the origin toward target, at speed units per second,
 * during fixed updates. It reports enemy triggers to the parent CycloneShockwave as hits. On
 * arrival it stops and calls HandleEnd. Enabling the object resets its position and reactivates
 * it, so a reused or returning shockwave starts over from the origin.
 */
using Unity.Mathematics;
using UnityEngine;

public class ShockwaveMover : MonoBehaviour
{
    public Vector3 target;
    public float speed;
    private CycloneShockwave shockwaveHandler;
    private bool isActive;
    float f;

    private void Awake()
    {
        shockwaveHandler = GetComponentInParent<CycloneShockwave>();
    }

    private void FixedUpdate()
    {
        if (!isActive)
        {
            return;
        }

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, Time.fixedDeltaTime * speed);

        // Exact equality holds because MoveTowards returns the target itself once it is within one
        // step.
        if(transform.localPosition == target)
        {
            isActive = false;
            shockwaveHandler.HandleEnd();
        }
    }

    public void ResetPos()
    {
        transform.localPosition = Vector3.zero;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Triggers are ignored after arrival, so nothing is hit while the shockwave waits to be
        // disabled.
        if(!isActive)
        {
            return;
        }

        var enemyCollider = other.GetComponent<EnemyCollider>();

        // Skips colliders without an EnemyCollider, dead enemies and enemies whose movement has
        // not spawned.
        if (enemyCollider == null || enemyCollider.enemy.health.isDead || !enemyCollider.enemy.movement.spawned)
        {
            return;
        }

        shockwaveHandler.HandleHit(enemyCollider.enemy);
    }

    private void OnEnable()
    {
        isActive = true;
        f = 0;
        ResetPos();
    }
}
