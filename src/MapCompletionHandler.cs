/*
 * Records the result of a finished map into saved progress. SetSelectedMap must run first, loading
 * working copies of the map and its chapter. SetMapCompleted then records first completion, which
 * unlocks the next map in the chapter. It also records the difficulty tiers reached, the modifiers
 * used, the anarchy level and the high score, and saves the map once at the end. Challenge runs go
 * to the challenge handler instead, and endless runs record a best stage and wave per score key
 * through SaveEndlessScore.
 */
using System.Collections.Generic;

using UnityEngine;

using I2.Loc;

public class MapCompletionHandler : MonoBehaviour
{
    #region Properties

    public MapProgData selectedMap;
    ChapterProgData selectedChapter;

    #endregion Properties

    #region MapCompletion

    public void SetSelectedMap(MapProgData refMapData, ChapterProgData refChData)
    {
        selectedMap = MapProgLoader.LoadData(refMapData);
        selectedChapter = ChapterProgLoader.LoadData(refChData);
    }

    public void SetMapCompleted()
    {
        // The challenge check comes before the null check, so challenges are handled even with no
        // map selected.
        if (ChallengeManager.I.isChallenge)
        {
            ProgressionManager.I.challengeCompletionHandler.HandleChallengeCompletion();
            return;
        }

        if (selectedMap == null || selectedChapter == null) { return; }

        // isCompleted is read before it is set, so the next map unlocks only on the first win.
        if (!selectedMap.isCompleted)
        {
            HandleFirstCompletion();
        }
        HandleDifficultyCompletion();
        HandleDiabloModCompletion();
        HandleScoring();

        MapProgSaver.SaveData(selectedMap);
    }

    /// <summary>
    /// Saves at once, then unlocks the first map in the chapter that is not yet unlocked.
    /// </summary>
    void HandleFirstCompletion()
    {
        selectedMap.isCompleted = true;
        MapProgSaver.SaveData(selectedMap);

        MapUnlocker.UnlockNextMap(selectedChapter);
    }

    void HandleDifficultyCompletion()
    {
        DifficultyType d = DifficultyManager.I.selectedSettings.difficultyType;
        // Each tier also marks every lower tier, e.g. a Baron win sets Imp, Marauder and Baron;
        // types not listed change nothing.
        switch (d)
        {
            default:
                return;
            case DifficultyType.Imp:
                selectedMap.impCompleted = true;
                break;
            case DifficultyType.Marauder:
                selectedMap.impCompleted = true;
                selectedMap.marauderCompleted = true;
                break;
            case DifficultyType.Baron:
                selectedMap.impCompleted = true;
                selectedMap.marauderCompleted = true;
                selectedMap.baronCompleted = true;
                break;
            case DifficultyType.Diablo:
                selectedMap.impCompleted = true;
                selectedMap.marauderCompleted = true;
                selectedMap.baronCompleted = true;
                selectedMap.diabloCompleted = true;
                break;
        }
    }

    void HandleDiabloModCompletion()
    {
        List<DifficultyModifier> mods = DifficultyManager.I.selectedDifficultyMods;
        // Each selected modifier marks its own slot by CompletionIndex, and anarchyLevel rises to
        // the number of modifiers used but never falls; e.g. three mods with level 2 gives 3,
        // while one mod leaves 2.
        int diabloCt = mods.Count;
        for (int i = 0; i < mods.Count; i++)
        {
            int index = mods[i].CompletionIndex;
            selectedMap.diabloModCompletion[index] = true;
        }

        if (diabloCt > selectedMap.anarchyLevel)
        {
            selectedMap.anarchyLevel = diabloCt;
        }
    }

    void HandleScoring()
    {
        int score = ScoreManager.I.score;
        // Strictly greater, so matching the old high score is not a new record.
        bool newHighScore = score > selectedMap.highScore;
        if (newHighScore)
        {
            selectedMap.highScore = score;
        }

        EndGameManager.I.SetScore(score, newHighScore);
    }

    public void SaveEndlessScore()
    {
        if (selectedMap == null) { return; }

        Dictionary<int, EndlessScore> scoreSet = selectedMap.endlessScoreDict;
        // Stage Number - 1 because player could have beat the game once the stage number
        EndlessScore newScore = new EndlessScore
        {
            stage = EndlessModeManager.I.stageNumber - 1,
            wave = WaveManager.I.selectedLevel.waveNumber
        };

        int scoreKey = EndlessScore.EndlessScoreKey();

        bool newHighScore = true;
        // A new key counts as a high score; an existing one is replaced only when IsGreaterThan
        // says the new run beats it.
        if (scoreSet.ContainsKey(scoreKey))
        {
            if (newScore.IsGreaterThan(scoreSet[scoreKey]))
            {
                scoreSet[scoreKey] = newScore;
            }
            else
            {
                newHighScore = false;
            }
        }
        else
        {
            scoreSet.Add(scoreKey, newScore);
        }

        EndGameManager.I.SetEndlessScore(newHighScore);
        MapProgSaver.SaveData(selectedMap);
    }

    /// <summary>
    /// With both cleared, later non-challenge SetMapCompleted calls do nothing until a map is
    /// selected again.
    /// </summary>
    public void ClearSelectedMaps()
    {
        selectedMap = null;
        selectedChapter = null;
    }

    #endregion MapCompletion
}
