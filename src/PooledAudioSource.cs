/*
 * An audio source taken from a pool. Play sets the clip, pitch and volume and starts playback.
 * After the given wait it clears the clip, resets the pitch to 1 and deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class PooledAudioSource : PooledMonoBehaviour
{
    public AudioSource audioSource;

    public void Play(AudioClip clip, float volume, float pitch, WaitForSeconds waitTime)
    {
        audioSource.clip = clip;
        audioSource.pitch = pitch;
        audioSource.volume = volume;
        audioSource.Play();
        StartCoroutine(DelayedDisable(waitTime));
    }

    private IEnumerator DelayedDisable(WaitForSeconds waitTime)
    {
        yield return waitTime;

        audioSource.clip = null;
        audioSource.pitch = 1;
        gameObject.SetActive(false);
    }
}
