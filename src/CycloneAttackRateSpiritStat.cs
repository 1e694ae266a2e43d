/*
 * Shows the attack-speed group's seconds per attack in the "N" format, inside a translated long
 * text and inside the translated seconds abbreviation for the short text.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Cyclone/Attack Rate")]
public class CycloneAttackRateSpiritStat : SpiritStat
{
    private AttackSpeedGroup attackSpeedGroup;
    private string explanation = "";
    public override string GetStatValueLong()
    {
        return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.CYCLONE.ATTACKRATE.LONG"), attackSpeedGroup.secondsPerAttack.ToString("N"))}";
    }

    public override string GetStatValueShort()
    {
        return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), attackSpeedGroup.secondsPerAttack.ToString("N"))}";
    }

    /// <summary>
    /// Both getters read attackSpeedGroup, so this call must come before either of them.
    /// </summary>
    public override void InitializeReferences(UpgradeHandler modules)
    {
        attackSpeedGroup = modules.attackSpeedGroup;
    }
}
