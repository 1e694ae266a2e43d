/*
 * Persistent singleton that pairs challenges with a fixed pool of shrine save slots.
 * SetupCollections must run first. It loads each slot and files it as free when its stored seed is
 * 0, or under that seed otherwise; two slots with the same nonzero seed make Dictionary.Add throw.
 * Challenges are then queued by AddToDataList. FinishSettingSaves gives each challenge the slot
 * saved under its seed, or else a fully reset free slot. Slots whose seed matched no queued
 * challenge also count as free.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeSaveManager : MonoBehaviour
{
    List<ShrineSaveData> freeSaves = new List<ShrineSaveData>();
    List<ChallengeData> challenges = new List<ChallengeData>();

    public List<ShrineSaveData> saveDataList;
    Dictionary<int, ShrineSaveData> saveDataDict;
    public static ChallengeSaveManager I;
    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;

        }
        I = this;
        DontDestroyOnLoad(gameObject);
    }
    public void AddToDataList(ChallengeData challengeData, int dayModifier)
    {
        challenges.Add(challengeData);
    }

    public void FinishSettingSaves()
    {
        for (int i = 0; i < challenges.Count; i++)
        {
            var challenge = challenges[i];
            if (saveDataDict.ContainsKey(challenge.seed))
            {
                var saveData = saveDataDict[challenge.seed];
                SetSaveFile(saveData, challenge);
                saveDataDict.Remove(challenge.seed);
                // A matched challenge leaves the list, and the index steps back so the next entry
                // is not skipped; what remains needs a free slot.
                challenges.RemoveAt(i--);
            }
        }

        foreach (var data in saveDataDict)
        {
            freeSaves.Add(data.Value);
        }

        for (int i = 0; i < challenges.Count; i++)
        {
            var challenge = challenges[i];
            var save = freeSaves[0];
            save.FullReset();
            SetSaveFile(save, challenge);
            freeSaves.Remove(save);

        }
    }
    public void SetupCollections()
    {
        challenges.Clear();
        freeSaves.Clear();
        saveDataDict = new Dictionary<int, ShrineSaveData>();
        for (int i = 0; i < saveDataList.Count; i++)
        {
            SetupSaveFile(saveDataList[i]);
        }
    }

    void SetupSaveFile(ShrineSaveData data)
    {
        data.LoadFromFile();
        if (data.challengeSeed == 0)
        {
            freeSaves.Add(data);
        }
        else
        {
            saveDataDict.Add(data.challengeSeed, data);
        }
    }

    /// <summary>
    /// Copies the level's base map state and its alpha spawn settings into the slot, then links the
    /// slot to the challenge.
    /// </summary>
    void SetSaveFile(ShrineSaveData save, ChallengeData challenge)
    {
        var levelData = challenge.map;
        save.baseMapState = levelData.saveData.baseMapState;
        save.baseMapDisarray = levelData.saveData.baseMapDisarray;
        save.mapState.setAlphaSpawn = save.baseMapState.setAlphaSpawn;
        save.mapState.alphaSpawnIndex = save.baseMapState.alphaSpawnIndex;
        challenge.saveData = save;
        
    }

    void LogDict()
    {
        foreach(var data in saveDataDict)
        {
            Debug.Log($"{data.Key} / {data.Value}");
        }
        for(int i=0; i< freeSaves.Count; i++)
        {
            Debug.Log($"{freeSaves[i]} is free");
        }
    }
}
