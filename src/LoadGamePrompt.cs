/*
 * A prompt that asks whether to start a new game or continue a saved one for a chosen menu item.
 * SetPrompt remembers the item and animates the panel in. Clicking outside the deselection group
 * hides the panel, and the two button handlers forward to the stored item.
 */
using UnityEngine;

public class LoadGamePrompt : MonoBehaviour
{
    [SerializeField] PanelDeselectionGroup deselectionGroup;
    [SerializeField] MoveablePanel myPanel;

    IGameMenuItem selectedMenuItem;

    void Start(){
        deselectionGroup.onGroupNotClicked += DeactivatePanel;
    }

    public void SetPrompt(IGameMenuItem menuItem){
        deselectionGroup.EnableGroup(0.1f);
        myPanel.AnimateIn();
        selectedMenuItem = menuItem;
    }

    /// <summary>
    /// StartNewGame hides the panel before finalizing; LoadGame forwards without hiding it.
    /// </summary>
    public void StartNewGame(){
        myPanel.AnimateOut();
        selectedMenuItem.FinalizeSelection();
    }

    public void LoadGame(){
        selectedMenuItem.SelectLoadedGame();
    }

    void DeactivatePanel(){
        myPanel.AnimateOut();
    }

    #region cleanup
    void OnDestroy(){
        deselectionGroup.onGroupNotClicked -= DeactivatePanel;
    }
    #endregion
}
