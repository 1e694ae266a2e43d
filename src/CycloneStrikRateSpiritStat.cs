/*
 * Formats the cyclone attack handler's spinRate as a long localized sentence or as a short seconds
 * value. InitializeReferences must first find the handler on the modules' object.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Cyclone/Strike Rate")]
public class CycloneStrikRateSpiritStat : SpiritStat
{
    private CycloneAttackHandler attackHandler;
    public override string GetStatValueLong()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.CYCLONE.STRIKERATE.LONG"), attackHandler.spinRate.ToString("N"));
    }

    public override string GetStatValueShort()
    {
        // The "N" format follows the current culture's number style, so 1.5 shows as 1.50 when the
        // culture uses two decimals.
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), attackHandler.spinRate.ToString("N"));
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        attackHandler = modules.GetComponent<CycloneAttackHandler>();
    }
}
