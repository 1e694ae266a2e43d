/*
 * Every second, sets the Animator float named by valueString to a new random value. If
 * randomiseSpeed is on, Start also sets a "speed" float from baseSpeed ± speedRange, which is 0.9
 * to 1.1 with the defaults.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SealAnimatorBeach : MonoBehaviour
{
    public float baseSpeed = 1;
    public float speedRange = 0.1f;
    public bool randomiseSpeed = false;
    public string valueString = "val";

    Animator animator;
    int valHash;
    /// <summary>
    /// A single wait object, reused on every loop pass.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(1);

    // Use this for initialization
    void Start()
    {
        valHash = Animator.StringToHash(valueString);
        animator = GetComponent<Animator>();
        StartCoroutine(AnimateRandomly());
        if (randomiseSpeed)
        {
            animator.SetFloat("speed", Random.Range(baseSpeed - speedRange, baseSpeed + speedRange));
        }
    }

    IEnumerator AnimateRandomly()
    {
        // The integer overload leaves out the upper bound, so values run from 0 to 999.
        animator.SetFloat(valHash, Random.Range(0, 1000));
        yield return new WaitForSeconds(Random.Range(0, 1));
        while (true)
        {
            animator.SetFloat(valHash, Random.Range(0, 1000));
            yield return wait;
        }
    }
}
