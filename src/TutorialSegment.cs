/*
 * A ScriptableObject describing one tutorial step: a message, an optional arrow and highlight,
 * start and end actions, and rules for when it starts and ends. TutorialDirector calls
 * SetSegmentStart, which starts the segment at once or after a matching wave end. StartSegment
 * shows the tooltip, runs the start actions and subscribes the one listener that matches endType.
 * When that condition fires, EndSegment clears the UI, removes the listener, runs the end actions
 * and raises onEndSegment so the director moves on. Because a segment is an asset, its coroutines
 * are hosted on scene objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Tutorial Segment", menuName = "Tutorial/New Segment")]
public class TutorialSegment : ScriptableObject
{
    public enum StartType {Immediate, OnWaveNumber}
    /// <summary>
    /// Each EndType maps to one subscription in SetSegmentEnd and its removal in RemoveEndListener.
    /// Timed instead waits out timer seconds, and Button has no listener, so it must be ended from
    /// outside, for example by TutorialDirector.EndCurrentSegment.
    /// </summary>
    public enum EndType {OnPaint, WaveStart, OnSpiritSelected, OnBless, OnUpgrade, PathIsOnTile, PaintedOnTile, OnModApplied, Timed, Button}
    [TextArea]
    public string segmentMessage;
    [Space]
    public bool boxIsClosable;

    [Space]
    public bool setArrow;
    public CubeIndex arrowIndex;
    public StartType startType;
    public EndType endType;

    //Wave Start Conditional
    public int stageToEnable;
    /// <summary>
    /// CheckWaveNumber reads stageToEnable and waveToEnable as one-based values: stage 1, wave 3
    /// matches stageNumber 0, waveNumber 2.
    /// </summary>
    public int waveToEnable;

    //Timed
    public float timer;

    //Path conditional;
    public CubeIndex tileToCheck;

    [Header("Actions")]
    public List<TutorialAction> startActions;
    public List<TutorialAction> endActions;

    public void StartSegment()
    {
        // Asset classes cannot run coroutines, so the tooltip coroutine runs on the director and
        // waits for the end of the frame before filling the panel.
        TutorialDirector.I.StartCoroutine(ShowTooltip(segmentMessage));
        TutorialDirector.I.closeBtn.SetActive(boxIsClosable);

        // Start actions run before the end listener exists, so any event they raise cannot end
        // this segment.
        for(int i = 0; i < startActions.Count; i++)
        {
            startActions[i].DoAction();
        }

        SetSegmentEnd();

        // The arrow and highlight go to arrowIndex only when setArrow is on.
        if (setArrow) {
            HexTile tile = HexGrid.inst.TileAt(arrowIndex);
            TutorialDirector.I.SetArrowPosition(tile.transform.position);
            SuperHighlighter.I.MoveTo(tile);
        }
    }

    IEnumerator ShowTooltip(string str)
    {
        yield return new WaitForEndOfFrame();
        TutorialDirector.I.tutorialTT.FillPanelDesc(str, 0, true);
    }

    void DisableTooltip()
    {
        TutorialDirector.I.tutorialTT.DeactivatePanel();
    }

    public event System.Action onEndSegment;
    public void EndSegment()
    {
        DisableTooltip();
        TutorialDirector.I.arrowObj.SetActive(false);
        SuperHighlighter.I.DisableHighlight();
        // The listener is removed before the end actions run, so an end action that raises the
        // same event cannot end this segment a second time.
        RemoveEndListener();

        for (int i = 0; i < endActions.Count; i++)
        {
            endActions[i].DoAction();
        }

        // The director's SetSegment listens here and advances to the next segment.
        onEndSegment?.Invoke();
    }

    //Register call this above everything else. While starting only
    public void SetSegmentStart()
    {
        // Immediate starts the segment now; OnWaveNumber checks on every wave end and leaves the
        // decision to CheckWaveNumber.
        switch (startType)
        {
            case StartType.Immediate:
                StartSegment();
                break;
            case StartType.OnWaveNumber:
                WaveManager.I.onEndWave += CheckWaveNumber;
                break;
        }
    }

    //Call this after actions to allow end actions
    public void SetSegmentEnd()
    {
        switch (endType)
        {
            case EndType.OnPaint:
                TilePainter.I.onPaint += EndSegment;
                break;
            case EndType.WaveStart:
                WaveManager.I.onStartWave += EndSegment;
                break;
            case EndType.OnSpiritSelected:
                InputStateManager.selectingState.onSpiritSelected += EndSegment;
                break;
            case EndType.OnBless:
                TileBlesser.I.onBless += EndSegment;
                break;
            case EndType.OnUpgrade:
                // Every upgrade item gets the handler, so buying any one of them ends the segment.
                for(int i = 0; i < UpgradePanel.I.upgradeItems.Count; i++)
                {
                    UpgradePanel.I.upgradeItems[i].onPurchase += EndSegment;
                }
                break;
            case EndType.PathIsOnTile:
                // PathIsOnTile does not end on every bless. CheckPath runs after each one and ends
                // the segment only once the runner path crosses tileToCheck.
                TileBlesser.I.onBless += CheckPath;
                break;
            case EndType.PaintedOnTile:
                // PaintedOnTile ends only when a paint lands on tileToCheck.
                TilePainter.I.onPaint += CheckForSpirit;
                break;
            case EndType.OnModApplied:
                EventModHandler.I.onModApplied += EndSegment;
                break;
            case EndType.Timed:
                // Timed hosts its wait on EventModHandler. Nothing is subscribed for it, so
                // RemoveEndListener has no Timed case.
                EventModHandler.I.StartCoroutine(TimedEnd());
                break;
        }
    }

    public void RemoveEndListener()
    {
        // Mirrors SetSegmentEnd case by case; both switches must stay in step when an EndType is
        // added or changed.
        switch (endType)
        {
            case EndType.OnPaint:
                TilePainter.I.onPaint -= EndSegment;
                break;
            case EndType.WaveStart:
                WaveManager.I.onStartWave -= EndSegment;
                break;
            case EndType.OnSpiritSelected:
                InputStateManager.selectingState.onSpiritSelected -= EndSegment;
                break;
            case EndType.OnBless:
                TileBlesser.I.onBless -= EndSegment;
                break;
            case EndType.OnUpgrade:
                for (int i = 0; i < UpgradePanel.I.upgradeItems.Count; i++)
                {
                    UpgradePanel.I.upgradeItems[i].onPurchase -= EndSegment;
                }
                break;
            case EndType.PathIsOnTile:
                TileBlesser.I.onBless -= CheckPath;
                break;
            case EndType.PaintedOnTile:
                TilePainter.I.onPaint -= CheckForSpirit;
                break;
            case EndType.OnModApplied:
                EventModHandler.I.onModApplied -= EndSegment;
                break;
        }
    }

    /// <summary>
    /// This overload takes a tile, so events that pass a HexTile, such as onPaint, can end the
    /// segment directly.
    /// </summary>
    void EndSegment(HexTile tile)
    {
        EndSegment();
    }
    void CheckWaveNumber()
    {
        // Both fields are compared one less than their value because they are one-based.
        if (WaveManager.I.selectedLevel.stageNumber != stageToEnable -1) return;
        if (WaveManager.I.selectedLevel.waveNumber != waveToEnable -1) return;
        StartSegment();
        // Unhooks itself after starting, so later wave ends do not start the segment again.
        WaveManager.I.onEndWave -= CheckWaveNumber;
    }

    void CheckPath()
    {
        // Finds the scene object named "Runner Path" on every check and scans its tile list for
        // the target tile.
        EnemyPath path = GameObject.Find("Runner Path").GetComponent<EnemyPath>();
        HexTile tile = HexGrid.inst.TileAt(tileToCheck);
        for (int i = 0; i < path.path.Count; i++)
        {
            if (path.path[i] == tile){ EndSegment(); return;}
        }
    }

    void CheckForSpirit(HexTile tile)
    {
        if (tile == HexGrid.inst.TileAt(tileToCheck)) EndSegment();
    }

    IEnumerator TimedEnd()
    {
        yield return new WaitForSeconds(timer);
        EndSegment();
    }

}
