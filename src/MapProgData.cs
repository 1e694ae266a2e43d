/*
 * Asset holding one map's unlock, completion, per-difficulty and per-modifier flags, anarchy
 * level, high score and endless records, saved under saveFileKey; DeleteKey erases that saved
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Map Prog Data", menuName = "Progression/Map Prog Data")]
public class MapProgData : ScriptableObject
{
    public string saveFileKey;
    public bool isUnlocked;
    public bool isCompleted;
    public bool impCompleted;
    public bool marauderCompleted;
    public bool baronCompleted;
    public bool diabloCompleted;
    public List<bool> diabloModCompletion;
    public int anarchyLevel;

    public int highScore;

    public Dictionary<int, EndlessScore> endlessScoreDict;

    public static int TotalOrbCount => 11;
    /// <summary>
    /// Gives one orb for each completed difficulty tier plus one for each true modifier flag; e.g.
    /// Imp and Marauder done with two modifier flags set gives 4.
    /// </summary>
    public int GetChaosOrbCount()
    {
        int count = 0;
        if (impCompleted) { count++; }
        if (marauderCompleted) { count++; }
        if (baronCompleted) { count++; }
        if (diabloCompleted) { count++; }

        for (int i = 0; i < diabloModCompletion.Count; i++)
        {
            if (diabloModCompletion[i]) { count++; }
        }

        return count;
    }

    private void DeleteKey()
    {
        ES3.DeleteKey(saveFileKey);
    }
}
