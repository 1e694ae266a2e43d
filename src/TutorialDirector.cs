/*
 * A scene singleton that runs a tutorial level. InitializeTutorialLevel flags the level as a
 * tutorial and hides the restart buttons. It then starts a coroutine that sets wave stage 0, loads
 * the map, runs setupActions and starts the first segment. After that, the segments run one after
 * another: the director listens to the current segment's onEndSegment and advances on each end
 * until the list runs out. It also holds the shared UI that the actions touch, such as the arrow,
 * tooltip, buttons and spirit panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialDirector : MonoBehaviour
{
    public static TutorialDirector I;
	public bool isTutorial;
    public GameObject arrowObj;
    public TooltipPanel tutorialTT;
    public GameObject nextSegBtn, startBtn, blessingBtns;
    public MoveablePanel spiritPanel;
    public Transform spiritBar;
    public GameObject closeBtn;

    [Space]
    public MapLoader mapLoader;
    public List<GameObject> restartButtons;

    [Space]
    public List<Animator> tutorialAnimators;

    [Space]
    public List<TutorialAction> setupActions;
    [Space]
    public List<TutorialSegment> segments;

	private void Awake()
	{
        if(I != null)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            I = this;
        }
	}

    public void InitializeTutorialLevel()
	{
		isTutorial = true;
        for(int i = 0; i < restartButtons.Count; i++)
		{
            restartButtons[i].SetActive(false);
		}
        StartCoroutine(StartTutorial());
	}

    IEnumerator StartTutorial()
    {
        // Waits until the end of the frame before touching the tooltip, stage and map.
        yield return new WaitForEndOfFrame();
        tutorialTT.gameObject.SetActive(true);

        WaveManager.I.SetStage(0, 0);

        if(mapLoader != null)
        {
            mapLoader.LoadMap();
        }


        // Setup actions run in list order, after the map load and before the first segment starts.
        for (int i = 0; i < setupActions.Count; i++)
        {
            setupActions[i].DoAction();
        }

        SetSegment();
        segmentIndex = 0;
    }

    /// <summary>
    /// -1 means no segment has started yet; SetSegment advances it before using it.
    /// </summary>
    int segmentIndex = -1;
    void SetSegment()
    {
        // Drops the listener on the segment that just ended, so a later raise of that asset's
        // event does not advance the director again.
        if(segmentIndex >= 0)
        {
            segments[segmentIndex].onEndSegment -= SetSegment;
        }

        segmentIndex++;
        // Past the last segment, nothing more starts and the segment flow stops.
        if(segmentIndex >= segments.Count)
        {
            return;
        }

        // The next-segment button appears only for Button segments, which register no end listener
        // of their own.
        nextSegBtn.SetActive(segments[segmentIndex].endType == TutorialSegment.EndType.Button);
        segments[segmentIndex].SetSegmentStart();
        // This subscribes after SetSegmentStart, so the segment has already started, or is waiting
        // for its wave, when the director begins listening.
        segments[segmentIndex].onEndSegment += SetSegment;
    }

    public void SetArrowPosition(Vector3 pos)
    {
        arrowObj.SetActive(true);
        arrowObj.transform.position = pos;
    }

    public void EndCurrentSegment()
    {
        // Ends the current segment directly; this is how a Button segment, which has no end event,
        // can be ended.
        segments[segmentIndex].EndSegment();
    }

    public void SetSpiritPanelTo(bool val)
    {
        if (val)
        {
            spiritPanel.AnimateIn();
        }
        else
        {
            spiritPanel.AnimateOut();
        }
    }

    void RemoveAllListeners()
    {
        for (int i = 0; i < segments.Count; i++)
        {
            segments[i].onEndSegment -= SetSegment;
        }
    }

    void OnDestroy()
    {
        // Segments are ScriptableObject assets that outlive this scene object, so the current one
        // is unhooked to keep its event from calling a destroyed director.
        if(segmentIndex >= 0 && segmentIndex < segments.Count)
        {
            segments[segmentIndex].onEndSegment -= SetSegment;
        }
    }
}
