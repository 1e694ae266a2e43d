/*
 * A single scene instance that gives access to the souls resource. When a second instance appears
 * it destroys itself.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour, IResettable
{
    public static ResourceManager I;

    public Resource souls;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;  
    }

    public void Reset()
    {
        // Adding zero leaves the count unchanged but raises OnChange, so listeners refresh their
        // display.
        souls.Add(0);
    }
}
