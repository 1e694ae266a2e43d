/*
 * At Start, waits a random time between delayMin and delayMax, then fires the Animator's Spawn
 * trigger once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CineSpawnDelay : MonoBehaviour
{
    private Animator animator;
    public float delayMin, delayMax;

    private void Start()
    {
        animator = GetComponent<Animator>();
        StartCoroutine(Revive());
    }

    IEnumerator Revive()
    {
        // The float version of Random.Range can return either bound.
        yield return new WaitForSeconds(Random.Range(delayMin, delayMax));
        animator.SetTrigger("Spawn");
    }
}
