/*
 * Builds a Wave at runtime from two inspector-set tracks, ground and flier, each a list of
 * EndlessWavePack entries read in order. For each entry a density preset is picked at random from
 * the matching low, mid or high list. The preset makes basic packs, and elite packs if the entry
 * asks for them, covering the entry's duration. Every resulting pack is shifted by a running spawn
 * delay and given a new enemy type from EndlessEnemyStatConstructor. The two tracks keep separate
 * delays, so both start at time zero and run side by side, while Blank entries and pauses only
 * push the delay forward.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Endless Wave", menuName = "Endless Mode Data/Wave Types/Basic Wave")]
public class BasicEndlessWave : EndlessWave
{
    [Header("Ground Track")]
    public List<EndlessWavePack> groundPacks;

    [Header("Flier Track")]
    public List<EndlessWavePack> flierPacks;

    [Header("Ground Density Presets")]
    public List<PackDensityPreset> lowDensityGroundPresets;
    public List<PackDensityPreset> midDensityGroundPresets;
    public List<PackDensityPreset> highDensityGroundPresets;

    [Header("Flier Density Presets")]
    public List<PackDensityPreset> lowDensityFlierPresets;
    public List<PackDensityPreset> midDensityFlierPresets;
    public List<PackDensityPreset> highDensityFlierPresets;

    public override Wave CreateWave()
    {
        // CREATE REFERENCE //
        Wave newWave = new Wave();
        // Both lists are emptied before filling, so the wave holds only packs made here; ground
        // packs are added before flier packs in each list.
        newWave.packs.Clear();
        newWave.elites.Clear();

        // FILL PACKS //
        CreateGroundPacks(newWave);
        CreateFlierPacks(newWave);

        // RETURN //
        return newWave;
    }

    /// <summary>
    /// currentSpawnDelay is the start time of the current entry within the ground track. For
    /// example, a 10s entry with a 3s pause after it, followed by an 8s entry, gives the second
    /// entry's packs an offset of 13.
    /// </summary>
    private void CreateGroundPacks(Wave wave)
    {
        float currentSpawnDelay = 0f;

        for(int i = 0; i < groundPacks.Count; i++)
        {
            // GET REFERENCE //
            EndlessWavePack curPack = groundPacks[i];

            // GET APPROPRIATE DENSITY PRESET //
            PackDensityPreset curPreset;
            // Random.Range with int arguments excludes the upper bound, so any index of the list
            // can be drawn; every preset list that a used density maps to must be non-empty, or
            // the indexer throws.
            switch (curPack.density)
            {
                case EndlessPackDensity.Low:
                    curPreset = lowDensityGroundPresets[Random.Range(0, lowDensityGroundPresets.Count)];
                    break;
                case EndlessPackDensity.Mid:
                    curPreset = midDensityGroundPresets[Random.Range(0, midDensityGroundPresets.Count)];
                    break;
                case EndlessPackDensity.High:
                    curPreset = highDensityGroundPresets[Random.Range(0, highDensityGroundPresets.Count)];
                    break;
                // A Blank entry advances the delay by its duration only; the continue also skips
                // its pause, even when pauseAfterThisPack is set.
                case EndlessPackDensity.Blank:
                    currentSpawnDelay += curPack.packDuration;
                    continue;
                // Density values not listed above fall back to the low ground presets.
                default:
                    curPreset = lowDensityGroundPresets[Random.Range(0, lowDensityGroundPresets.Count)];
                    break;
            }

            // DETERMINE PACK DURATION //
            float duration = curPack.packDuration;

            // The extension lengthens only the section handed to the preset, not the delay advance
            // below, so these packs run into the next entry. For example, 10s with 0.25 gives
            // 12.5s of packs, yet the next entry still starts 10s later.
            if(curPack.extendToNextPack)
            {
                duration *= 1 + curPack.extensionPercentage;
            }

            // CREATE BASIC PACKS FROM PRESET //
            List<Pack> updatedPackList = curPreset.CreateBasicPackSection(duration);

            // Preset spawn delays count from the start of the section; adding the running offset
            // places them on the track's timeline. Each pack gets its own newly built stats.
            for(int y = 0; y < updatedPackList.Count; y++)
            {
                // UPDATE SPAWN DELAY AND ENEMY TYPE //
                updatedPackList[y].spawnDelay += currentSpawnDelay;
                updatedPackList[y].enemyType = EndlessEnemyStatConstructor.I.MakeBasicGround();

                // ADD TO WAVE //
                wave.packs.Add(updatedPackList[y]);
            }

            // CREATE ELITE PACKS IF APPLICABLE //
            if(curPack.includeElites)
            {
                // Elite packs use the same extended duration and offset as the basic ones but go
                // into wave.elites.
                List<Pack> elitePackList = curPreset.CreateElitePackSection(duration);

                for (int y = 0; y < elitePackList.Count; y++)
                {
                    // UPDATE SPAWN DELAY AND ENEMY TYPE //
                    elitePackList[y].spawnDelay += currentSpawnDelay;
                    elitePackList[y].enemyType = EndlessEnemyStatConstructor.I.MakeEliteGround();

                    // ADD TO WAVE //
                    wave.elites.Add(elitePackList[y]);
                }
            }

            // CLOSE OFF SPAWN DELAY SETUP //
            currentSpawnDelay += curPack.packDuration;

            // The pause is added after the unextended duration, leaving a gap before the next
            // entry starts.
            if(curPack.pauseAfterThisPack)
            {
                currentSpawnDelay += curPack.pauseDuration;
            }
        }
    }

    /// <summary>
    /// Mirrors CreateGroundPacks with the flier presets and flier stat builders; its own delay
    /// restarts at zero, so fliers keep a timeline separate from the ground track.
    /// </summary>
    private void CreateFlierPacks(Wave wave)
    {
        float currentSpawnDelay = 0f;

        for (int i = 0; i < flierPacks.Count; i++)
        {
            // GET REFERENCE //
            EndlessWavePack curPack = flierPacks[i];

            // GET APPROPRIATE DENSITY PRESET //
            PackDensityPreset curPreset;
            switch (curPack.density)
            {
                case EndlessPackDensity.Low:
                    curPreset = lowDensityFlierPresets[Random.Range(0, lowDensityFlierPresets.Count)];
                    break;
                case EndlessPackDensity.Mid:
                    curPreset = midDensityFlierPresets[Random.Range(0, midDensityFlierPresets.Count)];
                    break;
                case EndlessPackDensity.High:
                    curPreset = highDensityFlierPresets[Random.Range(0, highDensityFlierPresets.Count)];
                    break;
                case EndlessPackDensity.Blank:
                    currentSpawnDelay += curPack.packDuration;
                    continue;
                default:
                    curPreset = lowDensityFlierPresets[Random.Range(0, lowDensityFlierPresets.Count)];
                    break;
            }

            // DETERMINE PACK DURATION //
            float duration = curPack.packDuration;

            if (curPack.extendToNextPack)
            {
                duration *= 1 + curPack.extensionPercentage;
            }

            // CREATE BASIC PACKS FROM PRESET //
            List<Pack> updatedPackList = curPreset.CreateBasicPackSection(duration);

            for (int y = 0; y < updatedPackList.Count; y++)
            {
                // UPDATE SPAWN DELAY AND ENEMY TYPE //
                updatedPackList[y].spawnDelay += currentSpawnDelay;
                updatedPackList[y].enemyType = EndlessEnemyStatConstructor.I.MakeBasicFlier();

                // ADD TO WAVE //
                wave.packs.Add(updatedPackList[y]);
            }

            // CREATE ELITE PACKS IF APPLICABLE //
            if (curPack.includeElites)
            {
                List<Pack> elitePackList = curPreset.CreateElitePackSection(duration);

                for (int y = 0; y < elitePackList.Count; y++)
                {
                    // UPDATE SPAWN DELAY AND ENEMY TYPE //
                    elitePackList[y].spawnDelay += currentSpawnDelay;
                    elitePackList[y].enemyType = EndlessEnemyStatConstructor.I.MakeEliteFlier();

                    // ADD TO WAVE //
                    wave.elites.Add(elitePackList[y]);
                }
            }

            // CLOSE OFF SPAWN DELAY SETUP //
            currentSpawnDelay += curPack.packDuration;

            if (curPack.pauseAfterThisPack)
            {
                currentSpawnDelay += curPack.pauseDuration;
            }
        }
    }
}
