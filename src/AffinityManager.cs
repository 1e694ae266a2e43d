/*
 * Holds the single shared AffinityManager and the base meter size and growth rate the meters read.
 * Reset sets the fire, lightning and wind meters back together.
 */
using UnityEngine;

public class AffinityManager : MonoBehaviour, IResettable
{
    public static AffinityManager I;

    public AffinityMeter fireMeter;
    public AffinityMeter lightningMeter;
    public AffinityMeter windMeter;
    
    public int maxMeterValue;
    public float meterScalingValue;


    private void Awake()
    {
        if (I != null) { Destroy(gameObject); }
        else { I = this; }
    }

    public void Reset()
    {
        fireMeter.ResetMeter();
        lightningMeter.ResetMeter();
        windMeter.ResetMeter();
    }
}
