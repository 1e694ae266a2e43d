using UnityEngine;

/// <summary>
/// Singleton holding the VFX sets for status effects; a second instance destroys itself.
/// </summary>
public class VFXFactory : MonoBehaviour
{
    public static VFXFactory I;

    public VFXSet burningSet;

    public VFXSet shockSet;

    public VFXSet windySet;

    public VFXSet slowSet;

    public VFXSet cursedSet;

    public VFXSet critVulnerabilitySet;

    public VFXSet critExplosureSet;

    public VFXSet bleedSet;

    void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }
}
