/*
 * Component whose Start and Update are empty; it has no runtime behaviour.
 */
using UnityEngine;

public class CombinedOnHitGroup : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
