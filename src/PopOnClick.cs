/*
 * Plays a quarter-second punch-eased scale tween toward 1.1 on the assigned rect each time it is
 * clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopOnClick : MonoBehaviour, IPointerClickHandler
{
    public RectTransform rt;

    private Vector3 pop = new Vector3(1.1f, 1.1f, 1.1f);

    public void OnPointerClick(PointerEventData eventData)
    {
        LeanTween.scale(rt, pop, .25f).setEasePunch();
    }
}
