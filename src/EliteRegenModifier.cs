using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New ELITE Modifier", menuName = "ELITE Modifiers/Regen")]
public class EliteRegenModifier : EliteModifier, IScaledEliteMod
{
    public override string ModDesc
    {
        get => string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.REGENPERM"), bonusRegenValue);
    }

    public override string ModDescTemp
    {
        get => string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.REGENTEMP"), bonusRegenValue);
    }

    public int bonusRegenValue;

    [Header("Scaled Settings")]
    public List<int> valuesPerStage;

    /// <summary>
    /// Elite regen modifier. Takes a regen per second integer and increases it by a set value
    /// </summary>
    /// <param name="e"></param>
    public override void ScaleElite(EnemyStats e)
    {
        e.regenPerSecond += bonusRegenValue;
    }

    public void ScaleModToStage()
    {
        // The list is indexed by stage number, so it needs at least one entry per stage or this
        // throws.
        bonusRegenValue = valuesPerStage[WaveManager.I.selectedLevel.stageNumber];
    }
}
