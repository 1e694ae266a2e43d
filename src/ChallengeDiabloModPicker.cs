/*
 * Picks a seeded, duplicate-free subset of difficulty modifiers for a challenge, deciding how many
 * with a weighted roll.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeDiabloModPicker
{
    public static void PickDiabloMods(ChallengeData challenge, List<DifficultyModifier> availableMods)
    {
        Random.InitState(challenge.seed);
        var modCount = GetModCount(availableMods.Count);
        // When the roll asks for the whole pool or more, the pool list itself is assigned to the
        // challenge.
        if(modCount >= availableMods.Count)
        {
            challenge.diabloMods = availableMods;
            return;
        }

        var chosenMods = new List<DifficultyModifier>();

        var i = 0;
        while(i < modCount)
        {
            var random = Random.Range(0, availableMods.Count);
            var mod = availableMods[random];
            if (chosenMods.Contains(mod))
            {
                continue;
            }
            chosenMods.Add(mod);
            i++;
        }

        challenge.diabloMods = chosenMods;
    }

    /// <summary>
    /// Out of 1000 rolls: 25% give 2, 25% give 3, 20% give 4, 15% give 5, 10% give 6 and the last
    /// 5% give the whole pool.
    /// </summary>
    static int GetModCount(int maxMods)
    {
        var random = Random.Range(0, 1000);
        if (random < 250)
            return 2;
        if (random < 500)
            return 3;
        if (random < 700)
            return 4;
        if (random < 850)
            return 5;
        if (random < 950)
            return 6;
        return maxMods;
    }
}
