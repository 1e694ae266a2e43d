/*
 * Shows how long the gatling stays at maximum speed, as whole seconds taken from the ramping
 * attack handler's maxSpeedDuration.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Gatling/Max Speed Duration")]
public class GatlingMaxSpeedDurationSpiritStat : SpiritStat
{
    RampingAttackHandler myAtkHandler;
    public override string GetStatValueLong()
    {
        // Truncated by the cast, e.g. 4.75 becomes 4, which matches the short form.
        int seconds = (int)myAtkHandler.maxSpeedDuration;
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.GATLING.MAXDURATION.LONG"), seconds);
    }

    public override string GetStatValueShort()
    {
        int seconds = (int)myAtkHandler.maxSpeedDuration;
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), seconds);
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myAtkHandler = modules.GetComponent<RampingAttackHandler>();
    }
}
