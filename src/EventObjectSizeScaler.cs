/*
 * Tweens the object's scale with LeanTween between the normal and event sizes when the event-wave
 * state changes, and snaps it to the normal scale for initialization.
 */
using UnityEngine;

public class EventObjectSizeScaler : EventSwitcher
{
    public float tweenTime = 1f;
    public LeanTweenType tweenType = LeanTweenType.easeOutElastic;
    public Vector3 normalScale;
    public Vector3 eventScale;

    protected override void SetEvent()
    {
        // Snaps to the starting scale first, so the tween always runs the full way from normal to
        // event.
        transform.localScale = normalScale;

        LeanTween.scale(gameObject, eventScale, tweenTime)
            .setEase(tweenType);
    }

    protected override void SetNormal()
    {
        transform.localScale = eventScale;

        LeanTween.scale(gameObject, normalScale, tweenTime)
            .setEase(tweenType);
    }

    protected override void HandleInitialization()
    {
        transform.localScale = normalScale;
    }
}
