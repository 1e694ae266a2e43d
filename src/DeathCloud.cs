/*
 * Shows the cloud object and ties its particle system to the wave cycle, playing at each wave
 * start and stopping at each wave end until the object is destroyed.
 */
using UnityEngine;

public class DeathCloud : MonoBehaviour
{
    public GameObject cloudObj;
    public ParticleSystem cloudPs;

    public void EnableDeathCloud()
    {
        cloudObj.SetActive(true);
        WaveManager.I.onStartWave += PlayPs;
        WaveManager.I.onEndWave += StopPs;
    }



    private void PlayPs()
    {
        cloudPs.Play();
    }

    private void StopPs()
    {
        cloudPs.Stop();
    }


    /// <summary>
    /// Removing a handler that was never added does nothing, so this also holds if EnableDeathCloud
    /// never ran.
    /// </summary>
    private void OnDestroy()
    {
        WaveManager.I.onStartWave -= PlayPs;
        WaveManager.I.onEndWave -= StopPs;
    }
}
