/*
 * Declares only empty Start and Update methods, so it has no effect at runtime.
 */
using UnityEngine;

public class PlayerProgUIManager : MonoBehaviour
{
    private void Start()
    {
        
    }
    private void Update()
    {
        
    }

}
