/*
 * Adds one randomly chosen enemy group to the spawner's event enemy collection and turns on the
 * wave preview panel; clearing removes that same group.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Event Mods/Enemy/Spawn Enemies")]
public class SpawnEnemiesMod : EnemyEventMod
{

    #region STRUCT
    /// <summary>
    /// Holds an enemy type, how many of it to spawn, and a spawn delay that starts at 1.5 for new
    /// entries.
    /// </summary>
    [System.Serializable]
    public class EnemyCounts
    {
        public EnemyStats enemy;
        public int count;
        public float spawnDelay = 1.5f;
    }
    #endregion

    public EnemyCounts selectedEnemy;
    public List<EnemyCounts> validEnemies;


    public override string ModDesc
    {
        get
        {
            string desc = string.Format(LocalizationManager.GetTranslation("ENEMY.ABILITIES.SPAWNONBREACH"), selectedEnemy.count, LocalizationManager.GetTranslation("ENEMY.LABELS." + selectedEnemy.enemy.enemyLabel));

            // For enemies that have an ability, the localized ability description is added in
            // brackets after the count and label text.
            if (selectedEnemy.enemy.hasAbility)
                desc += "(" + LocalizationManager.GetTranslation(selectedEnemy.enemy.abilityDesc) + ")";

            return desc;
        }
    }


    public override void ApplyEnemyMod()
    {
        SpawnManager.I.eventEnemies.Add(selectedEnemy);
        WaveManager.I.EnablePreviewPanel();
    }

    public override void ClearEnemyMod()
    {
        SpawnManager.I.eventEnemies.Remove(selectedEnemy);
    }

    public override bool ModIsValid()
    {
        selectedEnemy = validEnemies[Random.Range(0, validEnemies.Count)];

        return true;
    }
}
