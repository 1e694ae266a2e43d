/*
 * Slides a UI panel between an in and an out anchored position with LeanTween. It can also fade a
 * CanvasGroup and toggle its raycast blocking at the same time. AnimateIn activates the object
 * first because a coroutine cannot start on an inactive object, and AnimateOut returns early for
 * the same reason. After the tween time in real time, a coroutine leaves the object active after
 * moving in or inactive after moving out, if disableOnExit is set. A new animation stops the
 * pending coroutine, so a quick out-then-in does not disable the panel once it is back.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class MoveablePanel : MonoBehaviour
{
    public Vector3 inPos;
    public Vector3 outPos;

    public bool disableOnExit;
    public bool fullyResetOnDisable;
    public bool groupFades;
    public bool toggleRaycasting;

    public LeanTweenType tweenType = LeanTweenType.easeInOutCirc;

    public float tweenTime = .25f;

    [HideInInspector]
    public RectTransform rt;

    CanvasGroup cg;

    Coroutine animCo;

    float waitTime;

    void Awake()
    {
        rt = GetComponent<RectTransform>();
        cg = GetComponent<CanvasGroup>();
        if (groupFades && cg == null)
        {
            Debug.LogError("Error: You forgot to add a canvasgroup to " + gameObject.name);
        }
        // The wait is fixed from tweenTime at Awake. Later changes to tweenTime change the tween
        // length but not this wait.
        waitTime = tweenTime;
    }

    public void AnimateIn()
    {

        gameObject.SetActive(true);
        if (animCo != null)
            StopCoroutine(animCo);
        animCo = StartCoroutine(Animate(inPos, true));
        if (groupFades)
        {
            // Ignoring time scale lets the fade run while the game is paused, matching the
            // realtime wait.
            LeanTween.alphaCanvas(cg, 1, tweenTime).setEase(tweenType).setIgnoreTimeScale(true);
            if (toggleRaycasting)
            {
                cg.blocksRaycasts = true;
            }
        }
    }

    public void AnimateOut()
    {
        if (!gameObject.activeSelf || !gameObject.activeInHierarchy)
        {
            return;
        }

        if (animCo != null)
            StopCoroutine(animCo);
        animCo = StartCoroutine(Animate(outPos, false));
        if (groupFades)
        {
            LeanTween.alphaCanvas(cg, 0, tweenTime).setEase(tweenType).setIgnoreTimeScale(true);
            if (toggleRaycasting)
            {
                // Raycasts stop as the fade-out begins, so clicks pass through the fading panel.
                cg.blocksRaycasts = false;
            }
        }
    }

    IEnumerator Animate(Vector3 pos, bool setActive)
    {
        LeanTween.move(rt, pos, tweenTime).setEase(tweenType).setIgnoreTimeScale(true);

        yield return new WaitForSecondsRealtime(waitTime);

        if (disableOnExit)
            gameObject.SetActive(setActive);
    }

    public void SetToInPos()
    {
        // Uses GetComponent rather than rt so it works before Awake has run.
        GetComponent<RectTransform>().anchoredPosition = inPos;
    }

    public void SetToOutPos()
    {
        GetComponent<RectTransform>().anchoredPosition = outPos;
    }

    void OnDisable()
    {
        if (!fullyResetOnDisable)
        {
            return;
        }
        // Snaps the panel to the out position, and to transparent if it fades, so the next
        // AnimateIn starts from outside.
        rt.anchoredPosition = outPos;
        if (groupFades)
        {
            cg.alpha = 0;
        }
        if (disableOnExit)
        {
            gameObject.SetActive(false);
        }
    }
}
