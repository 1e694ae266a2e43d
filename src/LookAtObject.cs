using UnityEngine;

/// <summary>
/// Rotates this object to face the target each time Look is called.
/// </summary>
public class LookAtObject : MonoBehaviour
{
    public Transform objToLookAt;

    public void Look()
    {
        transform.LookAt(objToLookAt);
    }
}
