/*
 * Tracks which TabButton is selected and sends HoverExit to the other tabs, leaving all visuals to
 * the buttons' events. When a keyboard mode reset runs, a building is painted, or the building
 * input state is exited, every tab is cleared and the selection dropped. Those handlers are
 * removed on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabGroup : MonoBehaviour
{
    public List<TabButton> tabButtons;
    public TabButton selectedTab;

    public List<GameObject> objectsToSwap;

    public Sprite tabIdle;
    public Sprite tabActive;

    public Color tabIdleColor;
    public Color tabActiveColor;


    // Start is called before the first frame update
    void Start()
    {
        // The three event sources must exist by this Start. OnDestroy removes exactly these
        // subscriptions.
        KeyboardInput.I.onModeResetPerformed += ResetAll;
        TilePainter.I.onBuildingPainted += ResetAll;
        InputStateManager.buildingState.onExitState += ResetAll;
    }

    public void OnTabEnter( TabButton button)
    {
        // Hovering the selected tab raises no hover event.
        if (selectedTab == null || button != selectedTab)
        {
            button.HoverEnter();
        }
    }

    public void OnTabExit( TabButton button)
    {
        ResetTabs();
    }

    public void OnTabSelected( TabButton button)
    {
        if(button == selectedTab)
        {
            return;
        }

        if(selectedTab != null)
        {
            selectedTab.Deselect();
        }

        selectedTab = button;

        selectedTab.Select();

        // Runs after selectedTab is set, so only the other tabs receive HoverExit.
        ResetTabs();
    }

    public void ResetTabs()
    {
        for (int i = 0; i < tabButtons.Count; i++)
        {
            if (selectedTab != null && tabButtons[i] == selectedTab)
            {
                continue;
            }

            tabButtons[i].HoverExit();
        }
    }

    void ResetAll()
    {
        for (int i = 0; i < tabButtons.Count; i++)
        {
            tabButtons[i].HoverExit();
        }

        // Unlike ResetTabs, this also sends HoverExit to the selected tab. It clears the selection
        // without calling Deselect.
        selectedTab = null;
    }

    private void OnDestroy()
    {
        KeyboardInput.I.onModeResetPerformed -= ResetAll;
        TilePainter.I.onBuildingPainted -= ResetAll;
        InputStateManager.buildingState.onExitState -= ResetAll;
    }
}
