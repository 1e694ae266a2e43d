/*
 * Singleton holding the running difficulty for endless mode: a health multiplier plus bonus speed,
 * regen and armor. Each onNewEndlessStage event compounds health by a tier picked from the endless
 * stage number and adds speedPerStage. ScaleEnemy applies the current values to a spawned enemy,
 * and the save and load methods copy all four values to and from SaveData.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class EndlessScaler : MonoBehaviour
{
    public static EndlessScaler I;

    [SerializeField]
    private float healthMultiLow;
    [SerializeField]
    private float healthMultiMed;
    [SerializeField]
    private float healthMultiHigh;

    /// <summary>
    /// Starts at 1 and only compounds through ScaleHealthBy, apart from being overwritten by
    /// LoadScalingData.
    /// </summary>
    [Header("Health")]
    private float healthMultiplier = 1f;

    [SerializeField]
    private float speedPerStage;

    [Header("Speed")]
    private float bonusSpeed;

    [Header("Regen")]
    private int bonusRegen;

    [Header("Armor")]
    private int bonusArmor;


    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        EndlessModeManager.I.onNewEndlessStage += IncreaseStageDifficulty;
    }

    /// <summary>
    /// Works on the enemy's current values, so calling it twice on one enemy applies the scaling
    /// twice; stats is read only for isFlier.
    /// </summary>
    public void ScaleEnemy(Enemy enemy, EnemyStats stats)
    {
        // HEALTH //
            enemy.health.maxHealth = Mathf.RoundToInt(enemy.health.maxHealth * healthMultiplier);
            // Current health is set to the new maximum, so the enemy starts at full health.
            enemy.health.currentHealth = enemy.health.maxHealth;

        // REGEN //
        enemy.regenHandler.SetRegenTo(enemy.regenHandler.regenPerSecond + bonusRegen);

        // ARMOR //
        enemy.armorHandler.armor += bonusArmor;

        // SPEED SCALING //
        float speedToApply = bonusSpeed;

        // HALVE BONUS FOR FLYING ENEMIES, THEY'RE ALREADY FAST //
        if(stats.isFlier)
        {
            // Fliers get half the bonus; for example, a bonus of 0.6 adds 0.3 to a flier.
            speedToApply = speedToApply / 2f;
        }

        enemy.movement.speed += speedToApply;
    }

    #region INCREASE INTERFACES

    public void IncreaseStageDifficulty()
    {
        ScaleHealthBy(DetermineHealthMulti());
        ScaleSpeedBy(speedPerStage);
    }

    public void ScaleHealthBy(float hp)
    {
        // Compounds rather than adds: two stages at 0.2 give 1.2 × 1.2 = 1.44.
        healthMultiplier *= 1 + hp;
    }

    public void ScaleSpeedBy(float speed)
    {
        bonusSpeed += speed;
    }

    public void ScaleRegenBy(int regen)
    {
        bonusRegen += regen;
    }

    public void ScaleArmorBy(int armor)
    {
        bonusArmor += armor;
    }

    #endregion

    #region SAVE AND LOAD SCALING DATA
    public void SaveScalingData(SaveData saveData)
    {
        // HEALTH //
        saveData.endlessHpMulti = healthMultiplier;

        // SPEED //
        saveData.endlessBonusSpeed = bonusSpeed;

        // REGEN //
        saveData.endlessBonusRegen = bonusRegen;

        // ARMOR //
        saveData.endlessBonusArmor = bonusArmor;
    }

    public void LoadScalingData(SaveData saveData)
    {
        // HEALTH //
        healthMultiplier = saveData.endlessHpMulti;

        // SPEED //
        bonusSpeed = saveData.endlessBonusSpeed;

        // REGEN //
        bonusRegen = saveData.endlessBonusRegen;

        // ARMOR //
        bonusArmor = saveData.endlessBonusArmor;
    }
    #endregion

    private float DetermineHealthMulti()
    {
        // HandleNewStage raises stageNumber before firing the event, so the first endless stage
        // reads 1. Stages 1 to 5 use the High value, 6 to 10 the Med value, and later stages the
        // Low value.
        if (EndlessModeManager.I.EndlessStageNumber <= 5)
            return healthMultiHigh;

        if (EndlessModeManager.I.EndlessStageNumber <= 10)
            return healthMultiMed;

        return healthMultiLow;
    }

    private void OnDestroy()
    {
        EndlessModeManager.I.onNewEndlessStage -= IncreaseStageDifficulty;
    }
}
