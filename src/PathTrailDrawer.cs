/*
 * Empty component; its Start and Update have no effect.
 */
using UnityEngine;

public class PathTrailDrawer : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
