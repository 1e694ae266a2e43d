/*
 * Drives the Animator that raises an artillery piece. The Height integer is set once at Start and
 * again on every shot. AnimateArtillery sets the playback speed from the flight time and fires the
 * Rise trigger. Each time the object is enabled, it waits until the end of that frame, then clears
 * its own rotation and moves the child artilleryObj back to its local origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArtilleryAnimator : MonoBehaviour
{
    public GameObject artilleryObj;
    public int height = 5;
    private Animator animator;
    private int riseHash = Animator.StringToHash("Rise");
    private int speedHash = Animator.StringToHash("Speed");
    private int heightHash = Animator.StringToHash("Height");
    /// <summary>
    /// One cached wait object, reused by every DelayedReset run.
    /// </summary>
    private WaitForEndOfFrame frameWait = new WaitForEndOfFrame();

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        SetHeight(height);
    }

    public void AnimateArtillery(float timeToTarget)
    {
        // The animation speed is the reciprocal of the flight time: a 2 second flight plays at
        // 0.5, and a 0.5 second flight plays at 2.
        animator.SetFloat(speedHash, 1 / timeToTarget);
        animator.SetTrigger(riseHash);
        animator.SetInteger(heightHash, height);
    }

    public void SetHeight(int h)
    {
        animator.SetInteger(heightHash, h);
    }

    private IEnumerator DelayedReset()
    {
        yield return frameWait;
        transform.rotation = Quaternion.identity;
        artilleryObj.transform.localPosition = Vector3.zero;
    }

    private void OnEnable()
    {
        StartCoroutine(DelayedReset());
    }
}
