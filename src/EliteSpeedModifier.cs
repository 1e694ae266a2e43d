using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New ELITE Modifier", menuName = "ELITE Modifiers/Speed")]
public class EliteSpeedModifier : EliteModifier
{
    public override string ModDesc
    {
        get => LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.SPEEDPERM");
    }
    
    public override string ModDescTemp
    {
        get => LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.SPEEDTEMP");
    }

    public float increaseSpeedBy;

    /// <summary>
    /// Elite speed modifier. Called as an addition to the Enemy's stats. Not a multiplier of them. 
    /// </summary>
    /// <param name="e"></param>
    public override void ScaleElite(EnemyStats e)
    {
        // Adds a flat amount, so repeated mods stack linearly.
        e.speed += increaseSpeedBy;
    }
}
