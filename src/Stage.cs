/*
 * Level data: a StageData asset lists stages, each stage lists waves, and each wave lists packs of
 * regular enemies and elites. StageData tracks the current stage and wave, steps through them,
 * counts enemies in a wave and works out a running soul total for each wave. Wave.SetSouls uses
 * that total to clear every building and reset the player's souls.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One group of a single enemy type within a wave, with its count and spawn timing.
/// </summary>
[System.Serializable]
public class Pack
{
    public RenderTexture icon;
    public EnemyStats enemyType;
    public int amountToSpawn;
    public float timeBetweenSpawns = 1f;
    public float spawnDelay;

    void SetIcon()
    {
        if(enemyType == null || enemyType.portraitImage == null)
            return;

        icon = enemyType.portraitImage;
    }
}


[System.Serializable]
public class Wave
{
    public List<Pack> packs = new List<Pack>(1);
    public List<Pack> elites = new List<Pack>(1);

    public int waveSouls;
    public int totalSouls;

    public void SpawnThisWave()
    {
        TestSpawner.I.SpawnWave(this);
    }

    /// <summary>
    /// Removes every building from the grid, stripping its tower mods before destroying it, then
    /// sets souls to the wave's precomputed total.
    /// </summary>
    public void SetSouls()
    {
        foreach (var cell in HexGrid.inst.grid)
        {
            if (cell.Value.buildingTile != null)
            {
                BuildingTile temp = cell.Value.buildingTile;
                temp.upgradeHandler.RemoveTowerMods();
                cell.Value.buildingTile = null;
                Object.Destroy(temp.gameObject);
            }
        }

        ResourceManager.I.souls.SetTo(totalSouls);
    }
}


[CreateAssetMenu(fileName = "New Stage", menuName = "Level Data/Stage")]
public class Stage : ScriptableObject
{
    public List<Wave> waves;
    
}


[CreateAssetMenu(fileName = "New Stage Data", menuName = "Level Data/New Stage Data")]
public class StageData : ScriptableObject
{
    public List<Stage> stages = new List<Stage>();
    public int startingSouls;

    public int stageNumber;
    public int waveNumber;

    /// <summary>
    /// Each wave's totalSouls is startingSouls plus every pack's soul value and wave bonus up to
    /// and including that wave, running across stage boundaries; elites are not counted. Example:
    /// startingSouls 100 and a first wave of 5 enemies worth 2 with waveSouls 10 give 120; a second
    /// wave of 3 enemies worth 4 with no bonus gives 132.
    /// </summary>
    public void CalculateSoulGain()
    {
        // Calculate potential souls gainable
        int totalSouls = startingSouls;
        for (int i = 0; i < stages.Count; i++)
        {
            for (int j = 0; j < stages[i].waves.Count; j++)
            {
                // Add pack rewards.
                for (int k = 0; k < stages[i].waves[j].packs.Count; k++)
                {
                    totalSouls += stages[i].waves[j].packs[k].amountToSpawn * stages[i].waves[j].packs[k].enemyType.soulValue;
                }

                totalSouls += stages[i].waves[j].waveSouls;
                stages[i].waves[j].totalSouls = totalSouls;
            }
        }
    }

    public void IncrementWave()
    {
        waveNumber++;
        // After the last wave of a stage, the wave index wraps to 0 and the stage advances; after
        // the last stage, stageNumber equals stages.Count.
        if (waveNumber == stages[stageNumber].waves.Count)
        {
            waveNumber = 0;
            stageNumber++;
        }
    }

    public Wave GetCurrentWave()
    {
        return stages[stageNumber].waves[waveNumber];
    }

    public Stage GetCurrentStage()
    {
        return stages[stageNumber];
    }

    public Dictionary<EnemyStats, int> GetEnemyTypeCount()
    {
        Wave wave = GetCurrentWave();
        Dictionary<string, EnemyStats> stats = new Dictionary<string, EnemyStats>();
        Dictionary<EnemyStats, int> result = new Dictionary<EnemyStats, int>();

        // Types are merged by enemyLabel, so two different EnemyStats sharing a label are counted
        // under whichever came first. Example: packs of 3 and 2 with the same label give one entry
        // of 5; elites add to the same totals.
        foreach (Pack p in wave.packs)
        {
            if (stats.ContainsKey(p.enemyType.enemyLabel))
            {
                result[stats[p.enemyType.enemyLabel]] += p.amountToSpawn;
            }
            else
            {
                stats.Add(p.enemyType.enemyLabel, p.enemyType);
                result.Add(p.enemyType, p.amountToSpawn);
            }
        }

        foreach (Pack p in wave.elites)
        {
            if (stats.ContainsKey(p.enemyType.enemyLabel))
            {
                result[stats[p.enemyType.enemyLabel]] += p.amountToSpawn;
            }
            else
            {
                stats.Add(p.enemyType.enemyLabel, p.enemyType);
                result.Add(p.enemyType, p.amountToSpawn);
            }
        }

        return result;
    }

    public Dictionary<EnemyStats, int> GetEnemyTypeCount(int waveNum)
    {
        // Same count as the overload above, but for any wave of the current stage, chosen by
        // index.
        Wave wave = GetCurrentStage().waves[waveNum];
        Dictionary<string, EnemyStats> stats = new Dictionary<string, EnemyStats>();
        Dictionary<EnemyStats, int> result = new Dictionary<EnemyStats, int>();

        foreach (Pack p in wave.packs)
        {
            if (stats.ContainsKey(p.enemyType.enemyLabel))
            {
                result[stats[p.enemyType.enemyLabel]] += p.amountToSpawn;
            }
            else
            {
                stats.Add(p.enemyType.enemyLabel, p.enemyType);
                result.Add(p.enemyType, p.amountToSpawn);
            }
        }

        foreach (Pack p in wave.elites)
        {
            if (stats.ContainsKey(p.enemyType.enemyLabel))
            {
                result[stats[p.enemyType.enemyLabel]] += p.amountToSpawn;
            }
            else
            {
                stats.Add(p.enemyType.enemyLabel, p.enemyType);
                result.Add(p.enemyType, p.amountToSpawn);
            }
        }

        return result;
    }

    public int GetEliteCount()
    {
        Wave wave = GetCurrentWave();

        int result = 0;
        foreach (Pack p in wave.elites)
        {
            result += p.amountToSpawn;
        }

        return result;
    }

    public int GetEnemyCount()
    {
        Wave wave = GetCurrentWave();

        int result = 0;
        // Counts only regular packs; elites are counted by GetEliteCount.
        foreach (Pack p in wave.packs)
        {
            result += p.amountToSpawn;
        }

        return result;
    }

    public void AddWaveSouls()
    {
        ResourceManager.I.souls.Add(GetCurrentWave().waveSouls);
    }
}
