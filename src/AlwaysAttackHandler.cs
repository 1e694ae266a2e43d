/*
 * Fires a projectile at a random ground point within maxDistance on each axis, only while active
 * and during a wave. Each physics step adds 0.02 to the timer, so attackRate 1 gives a shot every
 * 50 steps, and the remainder carries over.
 */
using UnityEngine;

public class AlwaysAttackHandler : MonoBehaviour
{
    public ProjectileHandler projHandler;
    public bool isActive;

    public float maxDistance = 5;
    public float attackRate = 1;

    float f = 0;

    private void FixedUpdate()
    {
        f += 0.02f;

        if (f >= attackRate)
        {
            Attack();
            f -= attackRate;
        }
    }

    void Attack()
    {
        if (!WaveManager.I.waveHasStarted || !isActive)
            return;

        float x = Random.Range(-maxDistance, maxDistance);
        float z = Random.Range(-maxDistance, maxDistance);

        Vector3 endPos = new Vector3(x, 0, z);

        projHandler.ProjectileTo(transform.position + endPos);
    }
}
