/*
 * Logs once per rendered frame and once per physics step, showing how often each callback runs.
 */
using UnityEngine;

public class FixedUpdateTesting : MonoBehaviour
{
    void Update()
    {
        Debug.Log("Update");
    }

    private void FixedUpdate()
    {
        Debug.Log("Fixed Update");
    }
}
