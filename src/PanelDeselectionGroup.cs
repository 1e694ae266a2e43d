/*
 * Reports a mouse click that lands outside every active rect in the group. While the group is
 * active, each click is tested against the rects. If none contains the cursor, onGroupNotClicked
 * fires and the group turns inactive. EnableGroup reactivates it after a delay, and clicks during
 * that delay are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class PanelDeselectionGroup : MonoBehaviour
{
    public event Action onGroupNotClicked;
    public List<RectTransform> rts;
    public bool groupIsActive;

    Controls controls;

    Coroutine enableCo;

    void Awake()
    {
        // Awake runs before Start, so the shared action set is ready when the click handler is
        // subscribed.
        controls = InputManager.inputActions;
    }

    void Start()
    {
        controls.Mouse.Click.performed += PerformGroupClickCheck;
    }

    void PerformGroupClickCheck(InputAction.CallbackContext ctx)
    {
        GroupWasClicked();
    }

    public bool GroupWasClicked()
    {
        if (!groupIsActive)
            return false;
        Vector2 mousePos = Mouse.current.position.ReadValue();
        for (int i = 0; i < rts.Count; i++)
        {
            // Rects on inactive objects are skipped even if the cursor is over them.
            if (rts[i].gameObject.activeSelf && RectTransformUtility.RectangleContainsScreenPoint(rts[i], mousePos))
            {
                return true;
            }
        }
        onGroupNotClicked?.Invoke();
        groupIsActive = false;
        // Cancels any EnableGroup still waiting, so the group stays inactive.
        if (enableCo != null)
        {
            StopCoroutine(enableCo);
        }
        return false;
    }

    public void EnableGroup(float delay = 0.1f)
    {
        if (enableCo != null)
            StopCoroutine(enableCo);
        enableCo = StartCoroutine(DelayedEnable(delay));
    }

    IEnumerator DelayedEnable(float delay)
    {
        yield return new WaitForSeconds(delay);
        groupIsActive = true;
    }

    void OnDestroy()
    {
        controls.Mouse.Click.performed -= PerformGroupClickCheck;
    }
}
