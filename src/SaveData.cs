/*
 * Holds one save slot as a ScriptableObject and persists it with ES3 under mySaveKey, plus three
 * derived keys for elite modifiers, map state and difficulty modifiers. SaveToFile writes those
 * keys, LoadFromFile copies them back into this asset, and Reset zeroes the slot and writes it at
 * once. LoadFromFile empties the map's custom flier paths and SetFlierPaths only appends, so
 * refilling those paths relies on calling SetFlierPaths after loading.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Save Data/Standard")]
public class SaveData : ScriptableObject
{
    public string mySaveKey;

    [Header("Resources")]
    public int lifeCount;
    public int soulCount;
    public int blessingCount;

    [Header("Stage Data")]
    public int currentStage;
    public int currentWave;

    [Header("Tile Tiers")]
    public int fireTier;
    public int lightningTier;
    public int windTier;

    [Header("Endless Mode")]
    public bool isInEndlessMode;
    public int endlessStageTotal;
    public int endlessWaveNum;
    public int endlessSeed;

    [Header("Endless Scaling")]
    public float endlessHpMulti;
    public float endlessBonusSpeed;
    public int endlessBonusRegen;
    public int endlessBonusArmor;

    [Header("Map")]
    [ES3Serializable] public DifficultySettings selectedDifficulty;
    public List<DifficultyModifier> selectedDiffModifiers;
    public MapScriptable mapState;
    public MapScriptable baseMapState;
    public MapScriptable baseMapDisarray;

    [Header("Enemy")]
    public List<EliteModifier> eliteMods;

    [Header("Scoring")]
    public int currentScore;
    public bool isInProgress;

    /// <summary>
    /// Setting isInProgress to false and writing the file leaves the slot empty on disk. eliteMods
    /// and selectedDifficulty become null, and the difficulty modifier list is replaced with an
    /// empty one.
    /// </summary>
    public virtual void Reset()
    {
        lifeCount = 0;
        soulCount = 0;
        blessingCount = 0;

        currentStage = 0;
        currentWave = 0;

        fireTier = 0;
        lightningTier = 0;
        windTier = 0;

        eliteMods = null;

        selectedDifficulty = null;
        selectedDiffModifiers = new List<DifficultyModifier>();

        isInProgress = false;

        isInEndlessMode = false;
        endlessStageTotal = 0;
        endlessWaveNum = 0;
        endlessSeed = 0;
        endlessHpMulti = 0;
        endlessBonusSpeed = 0;
        endlessBonusRegen = 0;
        endlessBonusArmor = 0;

        currentScore = 0;

        SaveToFile();
    }

    public virtual void SaveToFile()
    {
        ES3.Save(mySaveKey, this);
        ES3.Save(mySaveKey + "EliteMods", eliteMods);
        // With no map state the MapState key is not written, so any earlier copy under that key
        // stays on disk.
        if(mapState != null)
        { ES3.Save(mySaveKey + "MapState", mapState); }
        ES3.Save(mySaveKey + "DiffMods", selectedDiffModifiers);
    }

    public virtual void LoadFromFile()
    {
        // A missing main key leaves every field as it was.
        if (!ES3.KeyExists(mySaveKey))
        {
            Debug.Log("Key for " + mySaveKey + " does not exist.");
            return;
        }

        SaveData save = ES3.Load<SaveData>(mySaveKey);
       
        lifeCount = save.lifeCount;
        soulCount = save.soulCount;
        blessingCount = save.blessingCount;

        currentStage = save.currentStage;
        currentWave = save.currentWave;

        fireTier = save.fireTier;
        lightningTier = save.lightningTier;
        windTier = save.windTier;

        selectedDifficulty = save.selectedDifficulty;

        // Elite modifiers and difficulty modifiers come from their own keys, not from the loaded
        // SaveData copy.
        eliteMods = ES3.Load<List<EliteModifier>>(mySaveKey +"EliteMods");

        MapScriptable _m = null;
        if(ES3.KeyExists(mySaveKey + "MapState"))
        {
            _m = ES3.Load<MapScriptable>(mySaveKey + "MapState");
        }
        // The current map asset is kept unless a stored map state was found and loaded.
        if(_m != null)
        { mapState = _m; }

        mapState.customFlierPaths.Clear();

        // Clear empties the list object currently held, and a stored list then replaces it; with
        // no stored key the slot keeps the emptied list.
        selectedDiffModifiers.Clear();
        if (ES3.KeyExists(mySaveKey + "DiffMods"))
        {
            selectedDiffModifiers = ES3.Load<List<DifficultyModifier>>(mySaveKey + "DiffMods");
        }

        if (baseMapState != null)
        {
            // Alpha spawn settings always come from the base map and override whatever the stored
            // map state held.
            mapState.setAlphaSpawn = baseMapState.setAlphaSpawn;
            mapState.alphaSpawnIndex = baseMapState.alphaSpawnIndex;
        }

        currentScore = save.currentScore;
        isInProgress = save.isInProgress;

        isInEndlessMode = save.isInEndlessMode;
        endlessSeed = save.endlessSeed;
        endlessStageTotal = save.endlessStageTotal;
        endlessWaveNum = save.endlessWaveNum;
        endlessHpMulti = save.endlessHpMulti;
        endlessBonusSpeed = save.endlessBonusSpeed;
        endlessBonusRegen = save.endlessBonusRegen;
        endlessBonusArmor = save.endlessBonusArmor;
    }

    /// <summary>
    /// Paths are appended without clearing, so calling this twice adds them twice. The disarray
    /// map's paths are used when any modifier is a DisarrayDifficultyMod.
    /// </summary>
    public void SetFlierPaths(List<DifficultyModifier> diffMods)
    {
        if (IsInDisarray(diffMods))
        {
            for (int i = 0; i < baseMapDisarray.customFlierPaths.Count; i++)
            {
                mapState.customFlierPaths.Add(baseMapDisarray.customFlierPaths[i]);
            }
        }
        else
        {
            for (int i = 0; i < baseMapState.customFlierPaths.Count; i++)
            {
                mapState.customFlierPaths.Add(baseMapState.customFlierPaths[i]);
            }
        }
    }

    /// <summary>
    /// Removes all four keys that SaveToFile writes.
    /// </summary>
    protected virtual void DeleteKey()
    {
        ES3.DeleteKey(mySaveKey);
        ES3.DeleteKey(mySaveKey + "MapState");
        ES3.DeleteKey(mySaveKey + "EliteMods");
        ES3.DeleteKey(mySaveKey + "DiffMods");
    }

    bool IsInDisarray(List<DifficultyModifier> mods)
    {
        for(int i = 0; i < mods.Count; i++)
        {
            if(mods[i] is DisarrayDifficultyMod)
            { return true; }
        }

        return false;
    }
}
