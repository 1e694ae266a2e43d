using UnityEngine;
using I2.Loc;

[System.Serializable]
[CreateAssetMenu(fileName = "New ELITE Modifier", menuName = "ELITE Modifiers/Health")]
public class EliteHealthModifier : EliteModifier
{
    public override string ModDesc
    {
        get => string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.HEALTHPERM"), healthIncreasePercentage);
    }

    public override string ModDescTemp
    {
        get => string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.ELITESTATS.HEALTHTEMP"), healthIncreasePercentage);
    }

    public float healthIncreasePercentage;

    /// <summary>
    /// Elite health modifier. Takes a max health integer and increases it by the set percentage
    /// </summary>
    /// <param name="e"></param>
    public override void ScaleElite(EnemyStats e)
    {
        // The percentage is whole-number based: 50 turns 200 health into 300. The cast truncates
        // fractions.
        e.health = (int) ((float)e.health * (1 + (healthIncreasePercentage * 0.01f)));
    }
}
