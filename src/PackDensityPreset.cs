/*
 * Builds spawn pack lists from basic or elite templates, sizing each pack to fill a section of the
 * given duration.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Pack Density Preset", menuName = "Endless Mode Data/Pack Density Preset")]
public class PackDensityPreset : ScriptableObject
{
    public List<Pack> basicPacks;
    public List<Pack> elitePacks;
    private List<Pack> CreatePackSection(float duration, List<Pack> pool)
    {
        List<Pack> packs = new List<Pack>();
        for (int i = 0; i < pool.Count; i++)
        {
           Pack p = new Pack();
            p.spawnDelay = pool[i].spawnDelay;
            p.timeBetweenSpawns = pool[i].timeBetweenSpawns;
            // The templates' own amounts are ignored: 30 seconds at one spawn every 7 seconds
            // gives 4.29, rounded to 4.
            p.amountToSpawn = Mathf.RoundToInt(duration / p.timeBetweenSpawns);
            packs.Add(p);
        }
        return packs;
    }

    public List<Pack> CreateBasicPackSection(float duration) => CreatePackSection(duration, basicPacks);
    public List<Pack> CreateElitePackSection(float duration) => CreatePackSection(duration, elitePacks);
}
