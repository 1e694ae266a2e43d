/*
 * Asset holding the player's level, experience, rune count and completed shrine ids; DeleteKey
 * erases the fixed save entry it is stored under.
 */
using System.Collections.Generic;

using UnityEngine;

[CreateAssetMenu(fileName = "New Player Prog Data", menuName = "Progression/Player Prog Data")]
public class PlayerProgData : ScriptableObject
{
    public int currentLevel;
    public int currentExp;

    public int hallowedRuneCount;

    public HashSet<int> shrineCompletions;

    private void DeleteKey()
    {
        ES3.DeleteKey("myPlayerProgress");
    }
}
