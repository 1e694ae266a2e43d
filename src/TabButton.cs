/*
 * A tab that passes pointer events to its TabGroup. It exposes UnityEvents for select, deselect,
 * hover enter and hover exit, which the group triggers and which drive the tab's visuals. Click
 * lets other code select the tab without a pointer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class TabButton : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler
{
    public TabGroup tabGroup;
    public Image background;

    public UnityEvent onTabSelected;
    public UnityEvent onTabDeselected;

    public UnityEvent onTabHoverEnter;
    public UnityEvent onTabHoverExit;

    public int childIndex;

    private void Start()
    {
        // Both fields are filled in Start rather than Awake. RequireComponent guarantees that the
        // Image exists.
        background = GetComponent<Image>();
        childIndex = transform.GetSiblingIndex();
    }

    public virtual void Select()
    {
        onTabSelected?.Invoke();
    }
    public void Deselect()
    {
        onTabDeselected?.Invoke();
    }

    public void HoverEnter()
    {
        onTabHoverEnter?.Invoke();
    }

    public void HoverExit()
    {
        onTabHoverExit?.Invoke();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        tabGroup.OnTabEnter(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Click();
    }

    /// <summary>
    /// Routes through the group, so a call here also deselects the previous tab and resets the
    /// others' hover state.
    /// </summary>
    public void Click()
    {
        tabGroup.OnTabSelected(this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tabGroup.OnTabExit(this);
    }
}
