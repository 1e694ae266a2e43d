/*
 * Builds a seeded set of spiritCount spirit indices that always contains 0. The others come from 1
 * to totalSpirits - 1, and the set absorbs repeated draws until it is full.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeSpiritPicker : MonoBehaviour
{
    public static void PickSpirits(ChallengeData challenge, int spiritCount, int totalSpirits)
    {
        Random.InitState(challenge.seed);
        var spirits = new HashSet<int>();
        spirits.Add(0);
        while (spirits.Count < spiritCount)
        {
            var random = Random.Range(1, totalSpirits);
            spirits.Add(random);
        }
        challenge.spirits = spirits;
    }
}
