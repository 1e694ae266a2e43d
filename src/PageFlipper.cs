/*
 * Pages through a list of MoveablePanels: the current page slides out one side while the next
 * slides in from the other side to the center. Paging wraps at both ends. Start leaves only the
 * page at pageIndex active.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageFlipper : MonoBehaviour
{
    public Vector3 leftPos;
    public Vector3 centerPos;
    public Vector3 rightPos;

    public int pageIndex;

    public List<MoveablePanel> panels;

    void Start()
    {
        for (int i = 0; i < panels.Count; i++)
        {
            panels[i].gameObject.SetActive(i == pageIndex);
        }
    }

    public void Cycle(int i)
    {
        MoveablePanel lastPanel = panels[pageIndex];
        pageIndex += i;
        // Wrapping assumes steps of one: -1 from page 0 goes to the last page, and 1 from the last
        // page goes to 0.
        if (pageIndex < 0)
        {
            pageIndex = panels.Count - 1;
        }
        else if (pageIndex == panels.Count)
        {
            pageIndex = 0;
        }

        MoveablePanel nextPanel = panels[pageIndex];

        // Going forward, the old page leaves to the left and the new one enters from the right;
        // going back mirrors this. Any other step keeps each panel's existing out position.
        if (i == 1)
        {
            lastPanel.outPos = leftPos;
            nextPanel.outPos = rightPos;
            // The new page is placed at its start side before AnimateIn, so the tween begins
            // there.
            nextPanel.rt.anchoredPosition = rightPos;
        }
        else if (i == -1)
        {
            lastPanel.outPos = rightPos;
            nextPanel.outPos = leftPos;
            nextPanel.rt.anchoredPosition = leftPos;
        }

        lastPanel.AnimateOut();
        nextPanel.inPos = centerPos;
        nextPanel.AnimateIn();
    }
}
