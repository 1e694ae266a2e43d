using UnityEngine;

/// <summary>
/// The single instance that persists for the whole game; later copies are destroyed on creation.
/// </summary>
public class Bootstrapper : MonoBehaviour
{
    public static Bootstrapper I { get; private set; }
    
    private void Awake()
    {
        if (I != null)
        {
            Debug.LogError("Error: Found another bootstrapper on " + gameObject.name);
            // Destroys the whole object, so nothing else should sit on a duplicate bootstrapper's
            // object.
            Destroy(gameObject);
            return;
        }

        I = this;

        DontDestroyOnLoad(gameObject);
    }
}
