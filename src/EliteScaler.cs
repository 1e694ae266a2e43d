using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EliteScaler : MonoBehaviour
{
    public EliteHealthModifier baseHealthMod;
    public EliteSpeedModifier baseSpeedMod;
    public List<EliteModifier> eliteMods;
    public List<EliteModifier> eliteModsTemp;

    public List<EliteModList> stageEliteMods;

    public List<EliteModifier> endlessScaleMods;

    [System.Serializable]
    public class EliteModList
    {
        public List<EliteModifier> mods;
    }

    public static EliteScaler I;

    private void Awake()
    {
        if(I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        WaveManager.I.onEndWave += CheckForNewStage;
    }

    /// <summary>
    /// Passes in an EnemyStats script to be scaled up to Elite Status.
    /// This instantiates a new, disconnected version of the object.
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public EnemyStats ScaleEliteStats(EnemyStats e)
    {
        // MAKE A NEW ENEMY STAT SCRIPT //
        EnemyStats newStats = Instantiate(e);

        // MAKE IT AN ELITE //
        newStats.isElite = true;
        // Speed is zeroed, so elite speed comes only from the speed mods applied below.
        newStats.speed = 0;

        // APPLY ELITE HP BONUS //
        baseHealthMod.ScaleElite(newStats);
        baseSpeedMod.ScaleElite(newStats);


        // APPLY ELITE MODS //
        for(int i = 0; i < eliteMods.Count; i++)
        {
            eliteMods[i].ScaleElite(newStats);
        }

        // APPLY TEMPORARY ELITE MODS //
        for(int i = 0; i < eliteModsTemp.Count; i++)
        {
            eliteModsTemp[i].ScaleElite(newStats);
        }

        // APPLY SPEED REDUCTION IF IS FLIER //
        if(newStats.isFlier)
        {
            // Fliers lose 0.2 speed per stage, counting from stage 0: at stage 2 that is 0.6.
            newStats.speed -= 0.2f * (WaveManager.I.selectedLevel.stageNumber + 1);
        }


        // RETURN SCRIPT //
        return newStats;
    }

    public void AddNewMod(EliteModifier newMod)
    {
        // Each mod is copied so a later ScaleModToStage on the copy leaves the asset unchanged.
        EliteModifier mod = Instantiate(newMod);
        eliteMods.Add(mod);
    }

    public void AddTempMod(EliteModifier newMod)
    {
        EliteModifier mod = Instantiate(newMod);
        eliteModsTemp.Add(mod);
    }

    private void CheckForNewStage()
    {
        // A wave number of 0 after a wave ends is read as the start of a new stage.
        if (WaveManager.I.selectedLevel.waveNumber == 0)
        {
            if (EndlessModeManager.I.isInEndlessMode)
            {
                ApplyStageMods(endlessScaleMods);
                return;
            }

            // Stage 0 has no entry, so stage n uses stageEliteMods[n - 1]; a won level starts none.
            if (WaveManager.I.selectedLevel.stageNumber == 0 || WaveManager.I.levelWon)
                return;

            ApplyStageMods(stageEliteMods[WaveManager.I.selectedLevel.stageNumber - 1].mods);
        }
    }

    /// <summary>
    /// Applies a list of new ELITE mods. Used when advancing stages, or in endless mode.
    /// </summary>
    /// <param name="mods"></param>
    private void ApplyStageMods(List<EliteModifier> mods)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            AddNewMod(mods[i]);
        }
    }

    /// <summary>
    /// Sets the given elite modifier list to a set list
    /// </summary>
    /// <param name="mods"></param>
    public void SetEliteMods(List<EliteModifier> mods)
    {
        eliteMods.Clear();
        for (int i = 0; i < mods.Count; i++)
        {
            // The given instances are stored as they are, not copied as AddNewMod does.
            eliteMods.Add(mods[i]);
        }

        CheckpointLoader.I.SaveEliteMods();
    }

    /// <summary>
    /// Clears elite mod list. Used when reloading a checkpoint
    /// </summary>
    public void ClearEliteMods()
    {
        eliteMods.Clear();
    }

    private void OnDestroy()
    {
        WaveManager.I.onEndWave -= CheckForNewStage;
    }
}
