/*
 * A reusable modal that shows a title, a description and button captions, and runs a stored
 * callback on confirm. EnableWindow stores the callback and animates the tint and the window in.
 * Confirm runs the callback and then closes the window through Cancel. Cancel also runs on an
 * input state reset or on a click outside the deselection group.
 */
using TMPro;
using UnityEngine;

public class ConfirmationWindow : MonoBehaviour
{
    public delegate void ConfirmMethod();
    
    private ConfirmMethod currentMethod;

    public MoveablePanel myPanel;
    [Space]
    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI descTmp;

    public TextMeshProUGUI confirmTmp;
    public TextMeshProUGUI cancelTmp;
    
    [Space]
    public PanelDeselectionGroup deselectionGroup;

    public MoveablePanel tintPanl;

    private void Start()
    {
        InputStateManager.onStateReset += Cancel;

        deselectionGroup.onGroupNotClicked += Cancel;
    }

    public void EnableWindow(ConfirmMethod method, string title, string desc, string confirmText = "CONFIRM", string cancelText = "CANCEL")
    {
        currentMethod = method;

        titleTmp.SetText(title);
        descTmp.SetText(desc);
            
        confirmTmp.SetText(confirmText);
        cancelTmp.SetText(cancelText);

        tintPanl.AnimateIn();
        myPanel.AnimateIn();

        // From here on, clicks outside the group cancel the window.
        deselectionGroup.EnableGroup(0.1f);
    }

    public void Confirm()
    {
        // Expects a method that EnableWindow stored after the last Cancel.
        currentMethod.Invoke();
        
        Cancel();
    }

    public void Cancel()
    {
        // Because the callback is cleared, a later Confirm needs a new EnableWindow call.
        currentMethod = null;
        
        tintPanl.AnimateOut();
        myPanel.AnimateOut();
        
        // Turning the group off stops further outside clicks from cancelling again.
        deselectionGroup.groupIsActive = false;
    }

    private void OnDestroy()
    {
        deselectionGroup.onGroupNotClicked -= Cancel;
        
        InputStateManager.onStateReset -= Cancel;
    }
}
