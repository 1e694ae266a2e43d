/*
 * Holds one challenge's seed, calendar fields and picked content; the pickers fill it and
 * ChallengeSaveManager attaches its save slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeData
{
    public int seed;
    public int dayOfYear;
    public int dayOfWeek;
    public HashSet<int> spirits;

    public LevelData map;

    public List<DifficultyModifier> diabloMods;

    public CubeIndex shrineIndex;
    public ShrineScriptable shrineType;

    public ShrineSaveData saveData;
}
