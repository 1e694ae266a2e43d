/*
 * Shows UI while the pointer hovers and hides it when the pointer leaves, raising the matching
 * event first each time. If a MoveablePanel is set, it is animated and objectToActivate is
 * skipped; otherwise the object is toggled.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ActivateOnHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public MoveablePanel panel;
    
    public GameObject objectToActivate;

    public event Action onHoverEnter;
    public void OnPointerEnter(PointerEventData eventData)
    {
        onHoverEnter?.Invoke();
        
        if ( panel != null )
        {
            panel.AnimateIn();
            return;
        }
        
        objectToActivate.SetActive(true);
    }

    public event Action onHoverExit; 
    public void OnPointerExit(PointerEventData eventData)
    {
        onHoverExit?.Invoke();
        
        if ( panel != null )
        {
            panel.AnimateOut();
            return;
        }
        
        objectToActivate.SetActive(false);
    }

    /// <summary>
    /// Also hides the object when this component is disabled, whether or not a pointer exit was
    /// received.
    /// </summary>
    private void OnDisable()
    {
        if(objectToActivate != null)
            objectToActivate.SetActive(false);
    }
}
