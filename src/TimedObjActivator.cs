/*
 * Every interval seconds it activates all listed objects; with disableAfterTime set, it
 * deactivates them once per cycle after disableInterval seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimedObjActivator : MonoBehaviour
{
    public float interval;
    public bool disableAfterTime;
    public float disableInterval;
    public List<GameObject> objectsToActivate;
    float f;

    bool hasDisabled;

    void Update()
    {
        f += Time.deltaTime;
        if(disableAfterTime && !hasDisabled && f > disableInterval)
        {
            SetObjs(false);
            hasDisabled = true;
        }
        
        if(f > interval)
        {
            SetObjs(true);
            // Keeps the overshoot: with interval 2 and f at 2.05, the next cycle starts from 0.05.
            f-= interval;
            hasDisabled = false;
        }
    }

    void SetObjs(bool val)
    {
        for (int i = 0; i < objectsToActivate.Count; i++)
        {
            objectsToActivate[i].SetActive(val);
        }
    }
}
