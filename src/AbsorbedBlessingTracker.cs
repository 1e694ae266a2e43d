/*
 * A MonoBehaviour whose Start and Update hooks are empty, so it has no behavior of its own.
 */
using UnityEngine;

public class AbsorbedBlessingTracker : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
