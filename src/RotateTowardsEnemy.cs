/*
 * Turns the object to face the first enemy the targeting handler picks. On every physics step it
 * eases the rotation toward the last computed rotation. Roughly every 0.04 seconds it computes
 * that rotation again from the enemies in range, and with no enemy it keeps the previous one.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotateTowardsEnemy : MonoBehaviour
{
    public Vector3 lookDir = Vector3.up;

    public TargetingHandler myTargetingHandler;
    public RangeHandler myRangeHandler;
    List<Enemy> enemiesInRange = new List<Enemy>();

    float timeSinceLastRotate;
    Quaternion newRotation;

    void Start()
    {
        // Handlers left empty in the inspector are looked up on the parents.
        if(myRangeHandler == null)
        {
            myRangeHandler = GetComponentInParent<RangeHandler>();
        }

        if(myTargetingHandler == null)
        {
            myTargetingHandler = GetComponentInParent<TargetingHandler>();
        }
    }
    private void FixedUpdate()
    {
        // A Lerp factor of fixedDeltaTime * 5 closes a fixed share of the gap each step, for
        // example 0.02 * 5 = 10 percent.
        transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.fixedDeltaTime * 5);
        timeSinceLastRotate += Time.fixedDeltaTime;

        if(timeSinceLastRotate > 0.04f)
        {
            HandleRotation();
            // Subtracting instead of zeroing carries the leftover time into the next interval.
            timeSinceLastRotate -= 0.04f;
        }
    }
    void HandleRotation()
    {
        enemiesInRange = myRangeHandler.GetEnemies();

        if (enemiesInRange.Count == 0)
        {
            return;
        }

        List<Enemy> enemies = myTargetingHandler.GetTargetFrom(enemiesInRange);

        if (enemies.Count == 0)
        {
            return;
        }

        Vector3 dir = enemies[0].transform.position - transform.position;
        newRotation = Quaternion.LookRotation(dir);
    }
}
