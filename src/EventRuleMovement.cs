/*
 * Enables this object's Rulemovement during events when breachStatus is true, and in the normal
 * state when it is false.
 */
using UnityEngine;

public class EventRuleMovement : EventSwitcher
{
    Rulemovement rulemovement;

    public bool breachStatus;

    void Awake()
    {
        rulemovement = GetComponent<Rulemovement>();
    }

    protected override void SetNormal()
    {
        rulemovement.enabled = !breachStatus;
    }

    protected override void SetEvent()
    {
        rulemovement.enabled = breachStatus;
    }
}
