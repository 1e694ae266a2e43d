/*
 * Shows the ramping attack handler's rampTime in long and short localized forms.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Gatling/Time to max")]
public class GatlingTimeToMaxSpiritStat : SpiritStat
{
    RampingAttackHandler myAtkHandler;
    public override string GetStatValueLong()
    {
        // Unlike the other gatling stats, rampTime is passed without rounding, so the
        // translation's own format decides how many decimals appear.
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.GATLING.TIMETOMAXLONG"), myAtkHandler.rampTime);
    }

    public override string GetStatValueShort()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), myAtkHandler.rampTime);
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myAtkHandler = modules.GetComponent<RampingAttackHandler>();
    }
}
