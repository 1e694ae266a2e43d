/*
 * Retires a projectile in two stages. ReturnToPool notifies listeners, hides objToHide and starts
 * a disableDelay countdown, after which Update deactivates the object. A projectile alive past
 * maxTime, or a checkpoint load, deactivates it at once.
 */
using UnityEngine;

public class ProjectileDisabler : MonoBehaviour
{
    public event System.Action onReturnToPool;

    public GameObject objToHide;

    public bool scaleDownOnHit;
    public float disableDelay = 1;
    public float maxTime = 15;
    private Vector3 resetScale;

    private bool isDisabling;
    private float timer;
    private float timeAlive;
    void Start()
    {
        CheckpointLoader.I.onLoadCheckpoint += HandleDisable;

        resetScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        timeAlive += Time.deltaTime;

        // The lifetime cap applies whether or not a return is pending, so with the default a
        // projectile never outlives 15 seconds of scaled time.
        if (timeAlive > maxTime)
        {
            HandleDisable();
            return;
        }

        if (!isDisabling)
            return;

        timer += Time.deltaTime;
        if (timer > disableDelay)
        {
            HandleDisable();
        }
    }

    void HandleDisable()
    {
        gameObject.SetActive(false);
    }

    public void ReturnToPool()
    {
        onReturnToPool?.Invoke();

        if (objToHide != null)
            objToHide.SetActive(false);

        isDisabling = true;
        timer = 0;
    }

    private void OnEnable()
    {
        // Enabling shows the visual again and resets the lifetime, while the delay timer is reset
        // in ReturnToPool instead.
        if (objToHide != null)
            objToHide?.SetActive(true);

        isDisabling = false;
        timeAlive = 0;
    }

    private void OnDestroy()
    {
        CheckpointLoader.I.onLoadCheckpoint -= HandleDisable;
    }

}
