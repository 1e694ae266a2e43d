/*
 * Plays its clip through AudioManager each time the object is enabled. Awake builds one
 * WaitForSeconds sized to the clip, capped at one second when truncateLength is set, and every
 * play reuses it. The first play waits for the end of the frame, and later enables play at once.
 * When no clip is set it logs in Awake and then stays silent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class AudioOnEnable : MonoBehaviour
{
    public AudioClip clip;
    
    public float volume = 0.2f;
    
    public bool randomizePitch = true;

    public float randomPercent = 10f;

    public bool truncateLength = true;

    private WaitForSeconds waitTime;
    private bool isInitialized = false;

    private void Awake()
    {
        if (clip == null)
        {
            Debug.LogError("Error: no clip selected on" + gameObject);
            return;
        }
        
        
        // For example, a 2.5 s clip with truncateLength gives a 1 s wait, so the pooled source is
        // disabled after one second and the sound is cut. A 0.4 s clip waits the full 0.4 s.
        if(truncateLength && clip.length > 1)
            waitTime = new WaitForSeconds(1f);
        else
            waitTime = new WaitForSeconds(clip.length);
    }

    private IEnumerator DelayedInit()
    {
        //wait until end of the frame so the transform is properly set.
        yield return new WaitForEndOfFrame();
        isInitialized = true;
        
        AudioManager.I.PlayClip(clip, volume, transform.position, waitTime, randomizePitch, randomPercent);
    }
    private void OnEnable()
    {
        if (clip == null)
        {
            return;
        }

        if (!isInitialized)
        {
            StartCoroutine(DelayedInit());
        }
        else
        {
            AudioManager.I.PlayClip(clip, volume, transform.position, waitTime, randomizePitch, randomPercent);
        }
    }
}
