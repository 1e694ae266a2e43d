/*
 * Moves one randomly chosen transform from a pool along local Z at a fixed speed. Once it passes
 * maxDist, all members are hidden, a random delay between the min and max passes, and another
 * random member is shown at a random X offset. OnEnable starts the same delayed pick. Update
 * returns while resetting is true, so t is moved only after a pick has set it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StraightLineAnimator : MonoBehaviour
{
    [Header("Movement Settings")]
    public float maxDist = 100f;
    public float speed = 1f;

    [Header("Delay Settings")]
    public float restartDelayMin = 5f;
    public float restartDelayMax = 30f;

    public List<Transform> tList;

    /// <summary>
    /// The transform currently moving; null until the first SelectRandom.
    /// </summary>
    private Transform t;

    [Header("Offset")]
    public float xOffset;
    private bool resetting;

    private void Update()
    {
        if (resetting)
        {
            return;
        }

        float distMove = speed * Time.deltaTime;
        float newZ = t.localPosition.z + distMove;

        t.localPosition = new Vector3(t.localPosition.x, 0, newZ);

        // With speed 1 and maxDist 100, a run lasts about 100 seconds of game time before it
        // resets.
        if (newZ >  maxDist)
        {
            // The coroutine sets resetting before its first yield, so the next Update already
            // returns early and no second reset starts.
            StartCoroutine(ResetPosition());
        }
    }

    private IEnumerator ResetPosition()
    {
        DisableAll();
        resetting = true;

        float delay = Random.Range(restartDelayMin, restartDelayMax);

        // Counts down by frame time instead of using WaitForSeconds; both follow scaled time.
        for (; delay > 0; delay -= Time.deltaTime)
        {
            yield return null;
        }

        SelectRandom();
    }

    private void SelectRandom()
    {
        DisableAll();

        // The integer Range excludes its upper bound, so any index from 0 to Count - 1 can be
        // chosen; an empty list throws.
        t = tList[Random.Range(0, tList.Count)];
        t.gameObject.SetActive(true);

        // The range is symmetric: an xOffset of 3 gives any X from -3 to 3.
        float newXOffset = Random.Range(-xOffset, xOffset);
       
        t.localPosition = new Vector3(newXOffset, 0, 0f);
        resetting = false;
    }

    private void DisableAll()
    {
        for (int i = 0; i < tList.Count; i++)
        {
            tList[i].transform.localPosition = Vector3.zero;
            tList[i].gameObject.SetActive(false);
        }
    }

    private IEnumerator DelayStart()
    {
        DisableAll();
        resetting = true;
        yield return new WaitForSeconds(Random.Range(restartDelayMin, restartDelayMax));

        SelectRandom();

    }

    private void OnEnable()
    {
        StartCoroutine(DelayStart());
    }
}
