/*
 * A tab that passes pointer enter, click and exit to its MyTabGroup, which sets the visuals. It
 * raises its own UnityEvents when the group selects or deselects it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MyTabButton : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler
{
    public MyTabGroup tabGroup;
    public Image background;

    public UnityEvent onTabSelected;
    public UnityEvent onTabDeselected;

    public int childIndex;

    private void Awake()
    {
        // Replaces any background set in the inspector with this object's Image.
        background = GetComponent<Image>();
        tabGroup.Subscribe(this);
        // The sibling index picks this tab's page in the group's objectsToSwap, so tab order under
        // the parent must match that list.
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

    public void OnPointerEnter(PointerEventData eventData)
    {
        tabGroup.OnTabEnter(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        tabGroup.OnTabSelected(this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tabGroup.OnTabExit(this);
    }
}
