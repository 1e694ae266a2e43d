using UnityEngine;

/// <summary>
/// Disables and enable a specified gameobject when projectile is released
/// </summary>
public class ProjectileHideUntilReleased : MonoBehaviour
{
    [SerializeField]
    private GameObject objToHide;

    [SerializeField]
    private ProjectileMovement projMovement;
    // Start is called before the first frame update
    void Start()
    {
        projMovement.onActivate += EnableProjectile;
    }

    void EnableProjectile()
    {
        // Shows the visual only once the movement script activates, so a projectile waiting on an
        // attack animation stays hidden.
        objToHide.SetActive(true);
    }

    private void OnEnable()
    {
        // Runs on every reuse from the pool, hiding the visual until the next activation.
        objToHide.SetActive(false);
    }

    private void OnDestroy()
    {
        projMovement.onActivate -= EnableProjectile;
    }
}
