/*
 * Chooses the challenge map from the level list for its day of week (Sunday is 0), using a draw
 * reseeded from the challenge seed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeMapPicker
{
    public static void PickMap(ChallengeData challenge, List<ChallengeConstructor.LevelDataList> levelList)
    {
        var week = challenge.dayOfWeek;
        var levels = levelList[week].levels;
        Random.InitState(challenge.seed);
        challenge.map = levels[Random.Range(0, levels.Count)];
    }
}
