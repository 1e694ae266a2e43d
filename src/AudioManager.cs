/*
 * Plays one-off sound effects at world positions through pooled audio sources, held by one
 * scene-wide instance. The first instance to wake claims the static I, and any later one destroys
 * its own GameObject.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager I;

    public PooledAudioSource sourcePf;

    private void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        
        I = this;
    }

    public void PlayClip(AudioClip clip, float volume, Vector3 pos, WaitForSeconds waitTime, bool randomizePitch = false, float pitchPercent = 0f)
    {
        var pooledSource = sourcePf.Get<PooledAudioSource>(true);
        pooledSource.transform.position = pos;
        
        float pitch = 1;
        // For example, pitchPercent 10 gives an offset in -0.1..0.1, so the pitch lands between
        // 0.9 and 1.1; without randomizing it stays at 1.
        if(randomizePitch)
            pitch += UnityEngine.Random.Range(-pitchPercent / 100f, pitchPercent / 100f);
        
        pooledSource.Play(clip, volume, pitch, waitTime);
    }

}
