/*
 * Elite modifier that adds a flat armor bonus. ScaleModToStage takes the bonus from valuesPerStage
 * by the selected level's stage number, and the descriptions format it into localized text.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New ELITE Modifier", menuName = "ELITE Modifiers/Armor")]
public class EliteArmorModifier : EliteModifier, IScaledEliteMod
{
    public override string ModDesc
    {
        get => string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.ARMORPERM"), bonusArmorValue);
    }

    public override string ModDescTemp
    {
        get => string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.ARMORTEMP"), bonusArmorValue);
    }

    public int bonusArmorValue;

    [Header("Scaled Settings")]
    public List<int> valuesPerStage;

    /// <summary>
    /// Elite armor modifier. Adds a flat bonus to the enemy's armor
    /// </summary>
    /// <param name="e"></param>
    public override void ScaleElite(EnemyStats e)
    {
        e.armor += bonusArmorValue;
    }

    public void ScaleModToStage()
    {
        // The index is the zero-based stage number, so stage 2 reads valuesPerStage[2]; the list
        // needs an entry for every stage reached.
        bonusArmorValue = valuesPerStage[WaveManager.I.selectedLevel.stageNumber];
    }
}
