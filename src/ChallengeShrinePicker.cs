/*
 * Seeds from the challenge, then picks a random shrine tile from the chosen map and a shrine type
 * by day of year.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeShrinePicker
{
    public static void PickShrine(ChallengeData challenge, List<ShrineScriptable> shrineTypes, List<int> shrineDayIndeces)
    {
        Random.InitState(challenge.seed);

        PickTile(challenge);
        PickShrineType(challenge, shrineTypes, shrineDayIndeces);
    }

    static void PickTile(ChallengeData challenge)
    {
        var tiles = challenge.map.shrineLocations;
        var index = Random.Range(0, tiles.Count);
        challenge.shrineIndex = tiles[index];
    }

    static void PickShrineType(ChallengeData challenge, List<ShrineScriptable> shrineTypes, List<int> shrineDayIndeces)
    {
        // The type is not random: day 45 with 7 entries gives 45 % 7 = 3, so
        // shrineTypes[shrineDayIndeces[3]] is used.
        var dayOfYear = challenge.dayOfYear % shrineDayIndeces.Count;
        challenge.shrineType = shrineTypes[shrineDayIndeces[dayOfYear]];
        
    }
}
