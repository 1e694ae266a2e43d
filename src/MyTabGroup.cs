/*
 * Keeps one tab of a set selected. The selected tab's page in objectsToSwap is shown, and the tab
 * gets the active sprite, or the active colour when no sprite is set. Every other tab gets the
 * idle look and its page hidden. Buttons subscribe in their Awake. Start then selects the first
 * one, either at once or after the end of the frame when delayInitialization is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyTabGroup : MonoBehaviour
{
    public List<MyTabButton> tabButtons;
    public MyTabButton selectedTab;

    public List<GameObject> objectsToSwap;

    public Sprite tabIdle;
    public Sprite tabActive;

    public Color tabIdleColor;
    public Color tabActiveColor;

    public bool delayInitialization;


    // Start is called before the first frame update
    void Start()
    {
        if (delayInitialization)
        {
            StartCoroutine(DelayedInit());
        }
        else
        {
            // Needs at least one subscribed button. Buttons active at load run Awake before this
            // Start, so their subscriptions are already in place.
            OnTabSelected(tabButtons[0]);
        }
    }

    public void Subscribe(MyTabButton button)
    {
        // The list is created on first use, so a button can subscribe even when the field was
        // never filled.
        if(tabButtons == null)
        {
            tabButtons = new List<MyTabButton> ();
        }

        tabButtons.Add(button);
    }

    public void OnTabEnter(MyTabButton button)
    {
        ResetTabs();
        // A hovered tab that is not selected gets the idle look, the same one ResetTabs has just
        // applied.
        if(selectedTab == null || button != selectedTab)
        {
            if(tabIdle != null)
            {
                button.background.sprite = tabIdle;
            }
            else
            {
                button.background.color = tabIdleColor;
            }
            
        }
    }

    public void OnTabExit( MyTabButton button)
    {
        ResetTabs();
    }

    public void OnTabSelected( MyTabButton button)
    {
        // Selecting the current tab again returns early, so its events do not fire twice.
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

        // ResetTabs skips selectedTab, so selectedTab must be assigned first or the new tab's page
        // would be hidden.
        ResetTabs();
        if(tabActive != null)
        {
            button.background.sprite = tabActive;
        }
        else
        {
            button.background.color = tabActiveColor;
        }
        
        // Indexed by the button's sibling index, so objectsToSwap needs an entry for every tab
        // position.
        objectsToSwap[button.childIndex].SetActive(true);
    }

    public void ResetTabs()
    {
        foreach (MyTabButton button in tabButtons)
        {
            if(selectedTab != null && button == selectedTab)
            {
                continue;
            }
            if(tabIdle != null)
            {
                button.background.sprite = tabIdle;
            }
            else
            {
                button.background.color= tabIdleColor;
            }
            objectsToSwap[button.childIndex].SetActive(false);
        }
    }

    IEnumerator DelayedInit()
    {
        // Waiting for the end of the frame lets the rest of the frame finish before the first tab
        // is selected.
        yield return new WaitForEndOfFrame();
        OnTabSelected(tabButtons[0]);
    }
}
