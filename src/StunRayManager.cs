/*
 * Fires a tower's stun rays one at a time, in rotation, at a fixed interval. Any normal or special
 * attack switches firing on, and the end of a wave switches it off, while the AttackLoop coroutine
 * keeps timing throughout. After each shot, the index moves to the next ray whose object is
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StunRayManager : MonoBehaviour
{
    public float attackRate;
    public List<StunRay> rays;

    int index = 0;
    private bool hasInitialized = false;
    private WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    private MoveTowardsTarget moveHandler;
    private AttackHandler myAttackHandler;
    // Start is called before the first frame update
    void Start()
    {
        myAttackHandler = GetComponentInParent<AttackHandler>();
        moveHandler = GetComponent<MoveTowardsTarget>();
        StartCoroutine(AttackLoop());
        WaveManager.I.onEndWave += StopAttacking;
        myAttackHandler.onAttack += StartAttacking;
        myAttackHandler.onSpecialAttack += StartAttacking;
        // Random.Range with integer arguments excludes the maximum, so the starting yaw is a whole
        // number from 0 to 179.
        transform.rotation = Quaternion.Euler(0f, Random.Range(0, 180), 0f);
    }

    void StartAttacking(Enemy e)
    {
        hasInitialized = true;
    }
    void StopAttacking()
    {
        hasInitialized = false;
    }

    private IEnumerator AttackLoop()
    {
        float counter = 0f;
 
        while(true)
        {
            while (counter < attackRate)
            {
                counter += 0.02f;
                yield return fixedWait;
            }
            // Subtracting attackRate keeps any overshoot, and the loop rereads attackRate each
            // time, so a change made by EditStunRay takes effect from the next shot.
            counter -= attackRate;
            if (hasInitialized)
            {
                rays[index].Attack();
                IncrementIndex();
            }
        }
    }

    private void IncrementIndex()
    {
        index++;
        if (index == rays.Count)
        {
            index = 0;
        }
        // Inactive rays are skipped by advancing again, wrapping to 0 after the last ray.
        if (!rays[index].gameObject.activeInHierarchy)
        {
            IncrementIndex();
        }
    }
    private void OnDestroy()
    {
        myAttackHandler.onAttack -= StartAttacking;
        myAttackHandler.onSpecialAttack -= StartAttacking;
    }
}
