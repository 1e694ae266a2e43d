/*
 * Links a mushroom trap to its Animator. The trap's move event fires Move Trap, and other code can
 * set the Triggering bool. Both components are looked up on the same GameObject at Start.
 */
using UnityEngine;

public class MushroomTrapAnimator : MonoBehaviour
{
    private Animator animator;
    private MushroomTrap trap;
    int triggeringHash = Animator.StringToHash("Triggering");
    int moveTrapHash = Animator.StringToHash("Move Trap");

    private void Start()
    {
        animator = GetComponent<Animator>();
        trap = GetComponent<MushroomTrap>();
        if (trap != null) trap.onMove += TriggerMovement;
    }

    public void SetTrapTriggerState(bool val)
    {
        // The null check skips calls that arrive before Start has fetched the Animator.
        if (animator != null) animator.SetBool(triggeringHash, val);
    }

    void TriggerMovement()
    {
        animator.SetTrigger(moveTrapHash);
    }

    void OnDestroy()
    {
        if (trap != null) trap.onMove -= TriggerMovement;
    }
}
