/*
 * Routes damage events from the assigned hit handler into the tracker found on this object or a
 * parent, unsubscribing on destroy.
 */
using UnityEngine;

public class AddToDamageTracker : MonoBehaviour
{
    public OnHitHandler onHitHandler;
    private TowerDamageTracker damageTracker;

    // Start is called before the first frame update
    void Start()
    {
        damageTracker = GetComponentInParent<TowerDamageTracker>();
        onHitHandler.onDamageDealt += damageTracker.IncrementDamage;
    }

    private void OnDestroy()
    {
        onHitHandler.onDamageDealt -= damageTracker.IncrementDamage;
    }
}
