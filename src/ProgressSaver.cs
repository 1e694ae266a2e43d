/*
 * Writes the running game into the selected SaveData at the end of every wave, and once at the
 * start of a new game. Start hooks SaveProgress to the wave-end event, and CheckIfNewGame waits
 * five frames and then saves if the level is at stage 0, wave 0. Each save waits one frame and
 * raises onBeginSave. It then copies difficulty, resources, stage, map, elite, endless and score
 * state from the running managers, and writes it all with SaveToFile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProgressSaver : MonoBehaviour
{
    public MapSaver mapSaver;
    public SaveData selectedSave;
    public event System.Action onBeginSave;

    private void Start()
    {
        WaveManager.I.onEndWave += SaveProgress;
        StartCoroutine(CheckIfNewGame());
    }

    public void SaveProgress()
    {
        // No save is written when no slot is selected or when lives have dropped below one.
        if(selectedSave == null || LifeTracker.I.Count < 1)
        { return; }
        

        StartCoroutine(DelayedSave());
    }

    private IEnumerator DelayedSave()
    {
        yield return null;
        onBeginSave?.Invoke();

        // Checked again because the slot can be cleared during the skipped frame or by an
        // onBeginSave handler.
        if (selectedSave == null)
        { yield break; }

        selectedSave.isInProgress = true;

        SaveDifficulty();
        SaveResources();
        SaveStageData();
        SaveMapState();
        SaveEliteMods();
        SaveEndlessMode();
        SaveScore();
        selectedSave.SaveToFile();
    }

    private void SaveResources()
    {
        selectedSave.lifeCount = LifeTracker.I.Count;
        selectedSave.soulCount = ResourceManager.I.souls.Count;
        selectedSave.blessingCount = TileBlesser.I.blessingsLeft;
    }

    private void SaveStageData()
    {
        selectedSave.currentStage = WaveManager.I.selectedLevel.stageNumber;
        selectedSave.currentWave = WaveManager.I.selectedLevel.waveNumber;
    }

    private void SaveDifficulty()
    {
        selectedSave.selectedDifficulty = DifficultyManager.I.selectedSettings;
        // This assigns the manager's own list object, not a copy.
        selectedSave.selectedDiffModifiers = DifficultyManager.I.selectedDifficultyMods;
    }

    private void SaveEliteMods()
    {
        List<EliteModifier> _mods = new List<EliteModifier>();
        List<EliteModifier> savedMods = EliteScaler.I.eliteMods;

        for(int i = 0; i < savedMods.Count; i++)
        {
            // Each modifier is cloned, so the save holds its own instances rather than the live
            // ones in the elite scaler.
            _mods.Add(Instantiate(savedMods[i]));
        }

        selectedSave.eliteMods = _mods;
    }

    private void SaveMapState()
    {
        mapSaver.SaveMap(selectedSave.mapState);
        selectedSave.fireTier = TileTierHandler.I.fireTier;
        selectedSave.lightningTier = TileTierHandler.I.lightningTier;
        selectedSave.windTier = TileTierHandler.I.windTier;
    }

    private void SaveEndlessMode()
    {
        selectedSave.isInEndlessMode = EndlessModeManager.I.isInEndlessMode;
        selectedSave.endlessStageTotal = EndlessModeManager.I.stageNumber;
        selectedSave.endlessSeed = EndlessModeManager.I.mySeed;
        // This reads the same wave number that SaveStageData stores in currentWave.
        selectedSave.endlessWaveNum = WaveManager.I.selectedLevel.waveNumber;
        EndlessScaler.I.SaveScalingData(selectedSave);
    }

    private void SaveScore()
    {
        selectedSave.currentScore = ScoreManager.I.score;
    }

    public void SetSaveFile(SaveData saveData)
    {
        selectedSave = saveData;
        CheckpointLoader.I.SetSaveData(saveData);
    }

    private IEnumerator CheckIfNewGame()
    {
        for(int i = 0; i < 5; i++)
        {
            yield return null;
        }
        var stg = WaveManager.I.selectedLevel;

        if(stg.stageNumber == 0 && stg.waveNumber == 0)
        {
            StartCoroutine(DelayedSave());
        }
    }

    private void OnDestroy()
    {
        // Unhooks the wave-end save so the event no longer calls a destroyed object.
        WaveManager.I.onEndWave -= SaveProgress;
    }
}
