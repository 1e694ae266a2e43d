/*
 * A single scene instance that restores the last checkpoint or restarts the level, except in
 * endless mode, where both requests return at once. It keeps the SaveData handed in through
 * SetSaveData, a copy of the elite modifiers taken at each wave end, and the event-mod dictionary,
 * which is cleared when an event wave ends. LoadCheckpoint and QuickRestart both reset input, mark
 * the wave as not started, reload the level through LevelLoader and show the blessing panel before
 * raising their events. Event handlers are attached in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class CheckpointLoader : MonoBehaviour
{
    public MoveablePanel blessingPanel;
    public LevelLoader levelLoader;

    /// <summary>
    /// The snapshot that LoadCheckpoint passes to LevelLoader. SetSaveData has to be called before
    /// a checkpoint load for there to be anything to restore.
    /// </summary>
    public SaveData currentSaveData;

    public Dictionary<List<PlayerEventMod>, List<EnemyEventMod>> savedModDict;
    /// <summary>
    /// Refilled at every wave end. It must be non-null before the first SaveEliteMods call, because
    /// that method clears it.
    /// </summary>
    public List<EliteModifier> savedEliteMods;

    public static CheckpointLoader I;
    private void Awake()
    {
        // When a second instance appears it destroys its own GameObject, so the first instance
        // stays in I.
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        EventWaveManager.I.onEventWaveEnd += ClearEventModDict;
        WaveManager.I.onEndWave += SaveEliteMods;
    }
    public event System.Action onLoadCheckpoint;
    public event System.Action onBeginLoadCheckpoint;
    public void LoadCheckpoint()
    {
        if (EndlessModeManager.I.isInEndlessMode)
        {
            return;
        }

        // onBeginLoadCheckpoint fires before any state is reset, and onLoadCheckpoint fires only
        // after the level, the panel and the elite mods have all been restored.
        onBeginLoadCheckpoint?.Invoke();
        InputStateManager.HardResetState();
        WaveManager.I.waveHasStarted = false;

        levelLoader.LoadCheckpoint(currentSaveData);

        blessingPanel.AnimateIn();

        // Elite mods are applied after the level load, using the list saved at the last wave end.
        ApplyEliteMods();

        onLoadCheckpoint?.Invoke();
    }

    public void ApplyEliteMods()
    {
        EliteScaler.I.SetEliteMods(savedEliteMods);
    }
    public void SaveEliteMods()
    {
        savedEliteMods.Clear();
        // Entries are copied one at a time into this object's own list. The saved set then
        // reflects the modifiers as they stood when the wave ended, and later additions to the
        // scaler's list do not change it.
        for (int i = 0; i < EliteScaler.I.eliteMods.Count; i++)
        {
            savedEliteMods.Add(EliteScaler.I.eliteMods[i]);
        }
    }

    public void SetSaveData(SaveData saveData)
    {
        currentSaveData = saveData;
    }

    public void SetEventModDict(Dictionary<List<PlayerEventMod>, List<EnemyEventMod>> dict)
    {
        savedModDict = dict;
    }
    private void ClearEventModDict()
    {
        // Setting the dictionary to null drops the saved event mods, so a later load does not
        // carry them over.
        savedModDict = null;
    }
    
    public event System.Action onQuickRestart;
    public void QuickRestart()
    {
        if(EndlessModeManager.I.isInEndlessMode)
        {
            return;
        }

        InputStateManager.HardResetState();
        WaveManager.I.waveHasStarted = false;
        // Unlike a checkpoint load, a restart clears the elite mods and reapplies the difficulty
        // mods from scratch.
        EliteScaler.I.ClearEliteMods();
        levelLoader.LoadRestart();
        blessingPanel.AnimateIn();
        DifficultyManager.I.ReapplyDifficultyMods();
        ClearEventModDict();
        // Subscribers to onLoadCheckpoint also run on a restart, and onQuickRestart fires after
        // them.
        onLoadCheckpoint?.Invoke();
        onQuickRestart?.Invoke();
    }


    private void OnDestroy()
    {
        EventWaveManager.I.onEventWaveEnd -= ClearEventModDict;
        WaveManager.I.onEndWave -= SaveEliteMods;
    }
}
