/*
 * Builds one daily challenge from pools set in the inspector. ConstructChallenge first stamps the
 * seed and calendar fields for the day offset. It then runs the spirit, map, modifier and shrine
 * pickers; each one reseeds Unity's random state from that seed, so the same day always gives the
 * same challenge. The map must be picked before the shrine, because the shrine tile comes from the
 * chosen map's shrine locations. The finished challenge is also queued with ChallengeSaveManager
 * so a save slot can be attached later.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeConstructor : MonoBehaviour
{
    [Header("Spirit Settings")]
    [SerializeField] private int spiritCount;
    [SerializeField] private int totalSpirits;

    [Header("Map Settings")]
    [SerializeField] private List<LevelDataList> levels;

    [Header("Shrine Settings")]
    [SerializeField] private List<int> shrineDayIndeces;
    [SerializeField] private List<ShrineScriptable> shrineTypes;

    [Header("Diablo Mod Settings")]
    [SerializeField] private List<DifficultyModifier> availableDiffMods;

    [Header("References")]
    [SerializeField] private DailySeedGenerator seedGenerator;

    [Header("Testing")]
    public int testDayMod;
    public ChallengeData ConstructChallenge(int dayModifier = 0)
    {
        var newChallenge = new ChallengeData();
        seedGenerator.SetChallengeSeed(newChallenge, dayModifier);
        ChallengeSpiritPicker.PickSpirits(newChallenge, spiritCount, totalSpirits);
        ChallengeMapPicker.PickMap(newChallenge, levels);
        ChallengeDiabloModPicker.PickDiabloMods(newChallenge, availableDiffMods);
        ChallengeShrinePicker.PickShrine(newChallenge, shrineTypes, shrineDayIndeces);
        ChallengeSaveManager.I.AddToDataList(newChallenge, dayModifier);
        return newChallenge;
    }

    private void TestConstruction()
    {
        var testChallenge = ConstructChallenge(testDayMod);
        LogChallenge(testChallenge);
    }

    public void LogChallenge(ChallengeData challenge)
    {
        var spirits = $"Spirits: ";
        foreach(var spirit in challenge.spirits)
        {
            spirits += $"{spirit} - ";
        }

        var map = $"Map: {challenge.map}";
        var mods = $"Mods: ";
        for(int i = 0; i < challenge.diabloMods.Count; i++)
        {
            mods += $"{challenge.diabloMods[i]} - ";
        }

        var shrine = $"Shrine: ";
        shrine += challenge.shrineType.shrineLabel;

        var shrineLocation = $"Location: {challenge.shrineIndex}";

        Debug.Log(map);
        Debug.Log(spirits);
        Debug.Log(mods);
        Debug.Log(shrine);
        Debug.Log(shrineLocation);
    }

    /// <summary>
    /// Wrapper that lets a list of level lists be serialized; the outer list is indexed by day of
    /// week, with Sunday first.
    /// </summary>
    [System.Serializable]
    public class LevelDataList 
    {
        public List<LevelData> levels;
    } 
}
