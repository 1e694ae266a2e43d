/*
 * Shows a tooltip with either a description alone or a title plus description, rebuilding the
 * listed layouts after setting the text and then showing the panel. A positive disableTime
 * schedules an automatic hide, and each fill cancels any pending hide first so an older timer
 * cannot close newer text. When resetOnStateReset is set, the panel hides on InputStateManager's
 * state reset; it subscribes in Start and unsubscribes in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TooltipPanel : MonoBehaviour
{
    public bool resetOnStateReset = true;

    public MoveablePanel myPanel;

    [Header("TMPs")]
    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI descTmp;

    [Space]
    public List<RectTransform> rtsForRebuild;

    Coroutine disableCo;

    private void Start() 
    {
        if (resetOnStateReset)
            InputStateManager.onStateReset += DeactivatePanel;
    }

    public void FillPanelDesc(string desc, float disableTime = 0f, bool translate = true)
    {
        titleTmp.gameObject.SetActive(false);
        descTmp.gameObject.SetActive(true);

        // With translate false, the string is shown as given instead of being looked up as a
        // localization key.
        if (translate)
            descTmp.SetText(LocalizationManager.GetTranslation(desc));
        else
            descTmp.SetText(desc);
        // Forcing the rebuild right after SetText lets the layouts size themselves to the new
        // text.
        FixLayouts();
    
        ActivatePanel();
        // Cancelling the old timer means a tooltip refilled with disableTime 0 stays open even if
        // an earlier call scheduled a hide.
        if (disableCo != null)
            StopCoroutine(disableCo);
        if (disableTime > 0)
            disableCo = StartCoroutine(DelayedDisable(disableTime));
    }

    public void FillPanelDesc(string title, string desc, float disableTime = 0.0f)
    {
        titleTmp.gameObject.SetActive(true);
        descTmp.gameObject.SetActive(true);

        // The titled overload always translates both strings.
        titleTmp.SetText(LocalizationManager.GetTranslation(title));
        descTmp.SetText(LocalizationManager.GetTranslation(desc));
        FixLayouts();

        ActivatePanel();
        if (disableCo != null)
            StopCoroutine(disableCo);
        if (disableTime > 0)
            disableCo = StartCoroutine(DelayedDisable(disableTime));
    }


    IEnumerator DelayedDisable(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        DeactivatePanel();
    }

    #region PanelActivation

    public void ActivatePanel()
    {
        if (myPanel != null)
        {
            myPanel.AnimateIn();
        }
        gameObject.SetActive(true);
    }

    public void DeactivatePanel()
    {
        // With a MoveablePanel, hiding is left to its out-animation and the GameObject is not
        // deactivated here; only without one is it switched off directly.
        if (myPanel != null)
        {
            myPanel.AnimateOut();
            return;
        }

        gameObject.SetActive(false);
    }
    #endregion

    private void FixLayouts()
    {
        for (int i = 0; i < rtsForRebuild.Count; i++)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rtsForRebuild[i]);
        }
    }


    private void OnDestroy()
    {
        if (resetOnStateReset)
            InputStateManager.onStateReset -= DeactivatePanel;
    }
}
