/*
 * Spawned does nothing; it gives an animation event named Spawned a method to call on this object.
 */
using UnityEngine;

public class RemoveAnimationEventWarning : MonoBehaviour
{
    public void Spawned()
    {
        
    }
}
