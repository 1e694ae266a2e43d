/*
 * A UI button that puts TileBlesser into blessing or unblessing mode, as chosen by blessingState.
 * Clicks select it, and hovers grow or shrink the rect. The exit event of the matching
 * InputStateManager state deselects it by shrinking it and hiding the outline. Start subscribes to
 * that one state's event, and OnDestroy unsubscribes from the same one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BlessingButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public GameObject outlineGo;

    public RectTransform rt;

    public Vector3 selectedScale;
    
    public Vector3 deselectedScale;
    
    public Vector3 popScale;

    public LeanTweenType tweenType;

    public bool blessingState;
    
    void Start()
    {
        rt = GetComponent<RectTransform>();

        if (blessingState)
        {
            InputStateManager.blessingState.onExitState += HandleDeselection;    
        }
        else
        {
            InputStateManager.unblessState.onExitState += HandleDeselection;
        }
    }

    public void HandleSelection()
    {
        // Selection is ignored while hellement choices are pending, while time is paused, while
        // the object is inactive, or when InputStateManager does not allow a reset.
        if (HellementCreationHandler.I.awaitingChoices || Time.timeScale == 0 || !gameObject.activeInHierarchy || !InputStateManager.resettable)
        {
            return;
        }
        
        // The pop tweens scale on scaled time with the configured ease, unlike the hover tweens,
        // which change size and ignore time scale.
        LeanTween.scale(rt, popScale, 0.25f).setEase(tweenType);
        
        outlineGo.SetActive(true);
        
        TileBlesser.I.EnterBlessingState(blessingState);
    }

    public void HandleDeselection()
    {
        LeanTween.size(rt, deselectedScale, 0.05f).setEaseInOutCirc().setIgnoreTimeScale(true);

        outlineGo.SetActive(false);
    }

    public void HandleHoverEnter()
    {
        LeanTween.size(rt, selectedScale, 0.05f).setEaseInOutCirc().setIgnoreTimeScale(true);
    }

    public void HandleHoverExit()
    {
        // A selected button, marked by its active outline, keeps its hover size until the state
        // exit deselects it.
        if (outlineGo.activeSelf)
            return;
        
        LeanTween.size(rt, deselectedScale, 0.05f).setEaseInOutCirc().setIgnoreTimeScale(true);
    }

    #region EventHandling

    public void OnPointerEnter(PointerEventData eventData)
    {
        HandleHoverEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HandleHoverExit();
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        HandleSelection();
    }

    #endregion

    private void OnDestroy()
    {
        if (blessingState)
        {
            InputStateManager.blessingState.onExitState -= HandleDeselection;    
        }
        else
        {
            InputStateManager.unblessState.onExitState -= HandleDeselection;
        }
    }
}
