/*
 * Turns mouse clicks into calls on world objects. A performed Click action is dropped when the
 * pointer is over a UI element on one of the listed layers. Otherwise a physics ray from the main
 * camera through the mouse position finds the first collider hit, and onClickAction is called on
 * its IClickable component if it has one. Controls and camera are fetched in Awake, the handler is
 * subscribed in Start and it is removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

public class ClickDetector : MonoBehaviour
{
    private Camera mainCam;
    private Controls controls;
    private void Awake()
    {
        // Caching the shared controls here lets Start and OnDestroy subscribe and unsubscribe on
        // the same object.
        controls = InputManager.inputActions;
        mainCam = Camera.main;
    }

    private void Start()
    {
        controls.Mouse.Click.performed += DetectClickable;
    }

    private void DetectClickable(InputAction.CallbackContext ctx)
    {
        DetectClickable();
    }

    private void DetectClickable()
    {
        if (IsPointerOverUIObject(controls)) { return; }

        Ray ray = mainCam.ScreenPointToRay(controls.Mouse.Position.ReadValue<Vector2>());
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider != null)
            {
                IClickable clickable = hit.collider.GetComponent<IClickable>();
                if (clickable != null)
                {
                    clickable.onClickAction();
                }
            }
        }
    }

    // This function only returns UI ray overs
    public static bool IsPointerOverUIObject(Controls cont)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = cont.Mouse.Position.ReadValue<Vector2>();
        List<RaycastResult> results = new List<RaycastResult>();
        // RaycastAll fills results with every UI element under the pointer. A hit on any of the
        // four listed layers blocks the click, and hits on other layers are ignored.
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        int layerToCheck;
        for (int i = 0; i < results.Count; i++)
        {
            layerToCheck = results[i].gameObject.layer;
            if (layerToCheck == 5 || layerToCheck == 2 || layerToCheck == 13 || layerToCheck == 10) { return true; }
        }
        return false;
    }

    private void OnDestroy()
    {
        controls.Mouse.Click.performed -= DetectClickable;
    }
}
