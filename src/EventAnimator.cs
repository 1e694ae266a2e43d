/*
 * Drives an Animator from the event-wave switch. On event start and end it can fire the named
 * triggers, and it can set the "General Speed" float to the breach or normal speed.
 */
using UnityEngine;

public class EventAnimator : EventSwitcher
{
    [SerializeField]
    Animator animator;

    public bool setTrigger = true;
    public string eventStartTrigger = "EVENT Start";
    public string eventEndTrigger = "EVENT End";

    public bool setSpeedFloat = false;
    public float normalSpeed = 1;
    public float breachSpeed = 1;

    /// <summary>
    /// Hash of the speed parameter, computed once per instance and used by both switches.
    /// </summary>
    int speedHash = Animator.StringToHash("General Speed");

    public override void Start()
    {
        base.Start();

        // Falls back to the Animator on this same object when the field is left empty in the
        // inspector.
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    protected override void SetEvent()
    {
        if (setTrigger)
        {
            animator.SetTrigger(eventStartTrigger);
        }

        if (setSpeedFloat)
        {
            animator.SetFloat(speedHash, breachSpeed);
        }
    }

    protected override void SetNormal()
    {
        if (setTrigger)
        {
            animator.SetTrigger(eventEndTrigger);
        }

        if (setSpeedFloat)
        {
            animator.SetFloat(speedHash, normalSpeed);
        }
    }

}
