/*
 * Draws the three choices for an event: one player mod group and one enemy mod group. They come
 * from the current stage's collections or, in endless mode, from the endless ones. Each group's
 * three lists are shuffled separately and joined by position, so which player list meets which
 * enemy list is random.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventModSelector : MonoBehaviour
{
    public List<PlayerModCollection> playerModCollections;
    public List<EnemyModCollection> enemyModCollections;

    public PlayerModCollection playerModsEndless;
    public PlayerModCollection playerModsEndlessNoCreate;
    public EnemyModCollection enemyModsEndless;

    public Dictionary<List<PlayerEventMod>, List<EnemyEventMod>> ChooseMods()
    {
        Dictionary<List<PlayerEventMod>, List<EnemyEventMod>> chosenMods = new Dictionary<List<PlayerEventMod>, List<EnemyEventMod>>();

        // The stage number indexes both collection lists, so outside endless mode each list needs
        // an entry for every stage.
        int myIndex = WaveManager.I.selectedLevel.stageNumber;
        
        PlayerModGroup selectedPlayerModGroup;
        if(EndlessModeManager.I.isInEndlessMode)
        {
            if(CanCreateHellement())
                selectedPlayerModGroup = playerModsEndless.GetRandomModGroup();
            else
                selectedPlayerModGroup = playerModsEndlessNoCreate.GetRandomModGroup();
        }
        else
        {
            selectedPlayerModGroup = playerModCollections[myIndex].GetRandomModGroup();
        }


        List<List<PlayerEventMod>> playerModList = new List<List<PlayerEventMod>>();
        playerModList.Add(selectedPlayerModGroup.mods1);
        playerModList.Add(selectedPlayerModGroup.mods2);
        playerModList.Add(selectedPlayerModGroup.mods3);
        // Sorting by a fresh random key for each element shuffles the three lists.
        List<List<PlayerEventMod>> randomPlayerModList = playerModList.OrderBy(x => UnityEngine.Random.value).ToList();


        EnemyModGroup selectedEnemyModGroup;
        if(EndlessModeManager.I.isInEndlessMode) 
        { 
            selectedEnemyModGroup = enemyModsEndless.GetRandomModGroup(); 
        }
        else 
        { 
            selectedEnemyModGroup = enemyModCollections[myIndex].GetRandomModGroup(); 
        }


        List<List<EnemyEventMod>> enemyModList = new List<List<EnemyEventMod>>();
        enemyModList.Add(selectedEnemyModGroup.mods1);
        enemyModList.Add(selectedEnemyModGroup.mods2);
        enemyModList.Add(selectedEnemyModGroup.mods3);
        List<List<EnemyEventMod>> randomEnemyModList = enemyModList.OrderBy(x => UnityEngine.Random.value).ToList();



        for (int i = 0; i < randomPlayerModList.Count; i++)
        {
            // Keys are list instances, so if a group's slots shared one list object, Add would
            // throw on the duplicate.
            chosenMods.Add(randomPlayerModList[i], randomEnemyModList[i]);
        }

        return chosenMods;
    }

    bool CanCreateHellement()
    {
        // Returns true on the first cell that is active and is not a base, spawn point, air space,
        // shrine or elemental tile, and, during equilibrium, also has no building.
        foreach (var cell in HexGrid.inst.grid)
        {
            if (!cell.Value.terrainData.isBase && !cell.Value.terrainData.isSpawnPoint && !cell.Value.isInactive && !cell.Value.terrainData.isAirSpace && !cell.Value.terrainData.isShrine && !cell.Value.terrainData.isElemental)
                if (!EquilibriumManager.I.isInEquilibrium || cell.Value.buildingTile == null)
                    return true;
        }
        return false;
    }
}
