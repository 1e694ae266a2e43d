/*
 * Loads a map's saved progress at Start and shows it in the map's UI: lock state, completion
 * toggles for each difficulty, high score, chaos orb count, overall completion and endless scores.
 * The loaded data replaces the serialized reference before any setter runs, because each setter
 * reads myProgData. Optional pieces are skipped when unassigned; the orb counter and the
 * completion set are checked on their own, and the four difficulty sets are checked only as a
 * group.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MapStateInitializer : MonoBehaviour
{
    public ToggleableGameobjectSet lockToggleSet;
    public ToggleableGameobjectSet completedToggleSet;

    public ToggleableGameobjectSet impToggleSet;
    public ToggleableGameobjectSet marauderToggleSet;
    public ToggleableGameobjectSet baronToggleSet;
    public ToggleableGameobjectSet diabloToggleSet;

    public TextMeshProUGUI scoreTmp;
    public ChaosOrbCounter orbCounter;

    [SerializeField]
    private MapProgData myProgData;

    public EndlessScoreDisplayer impEndlessScore;
    public EndlessScoreDisplayer marauderEndlessScore;
    public EndlessScoreDisplayer baronEndlessScore;
    public EndlessScoreDisplayer diabloEndlessScore;

    void Start()
    {
        myProgData = MapProgLoader.LoadData(myProgData);
        SetLockState();
        SetDifficultyCompletion();
        SetScoring();
        
        if(orbCounter != null)
        {
            orbCounter.CountOrbs(myProgData);
        }

        if(completedToggleSet != null)
        {
            completedToggleSet.SetTo(myProgData.isCompleted);
        }     

        SetEndlessScores();       
    }

    public void SetLockState()
    {
        bool _isUnlocked = myProgData.isUnlocked;
        lockToggleSet.SetTo(_isUnlocked);
    }
    private void SetDifficultyCompletion()
    {
        if(impToggleSet == null || marauderToggleSet == null || baronToggleSet == null || diabloToggleSet == null) { return; }

        impToggleSet.SetTo(myProgData.impCompleted);
        marauderToggleSet.SetTo(myProgData.marauderCompleted);
        baronToggleSet.SetTo(myProgData.baronCompleted);
        diabloToggleSet.SetTo(myProgData.diabloCompleted);    
    }
    private void SetScoring()
    {
        if(scoreTmp == null) { return; }

        // The "N0" format shows no decimals and adds group separators, so 12345 becomes 12,345 in
        // an English culture.
        scoreTmp.SetText($"{myProgData.highScore.ToString("N0")}");
        
    }

    private void SetEndlessScores()
    {
        Dictionary<int, EndlessScore> endlessScores = myProgData.endlessScoreDict;
        // Only the imp displayer and the dictionary are checked here, so the other three
        // displayers must be assigned whenever the imp one is.
        if(impEndlessScore == null || endlessScores == null) { return; }
        // Imp, marauder and baron each read a fixed key (-3, -2 and -1), while diablo searches for
        // the highest score using the range 0 to 20.
        impEndlessScore.DisplayScore(endlessScores, -3, true);
        marauderEndlessScore.DisplayScore(endlessScores, -2, true);
        baronEndlessScore.DisplayScore(endlessScores, -1, true);
        diabloEndlessScore.FindHighestScore(endlessScores, new Vector2(0, 20), true);
    }
}
