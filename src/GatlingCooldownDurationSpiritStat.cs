/*
 * Shows the gatling's cooldownDuration from the ramping attack handler as whole seconds, in long
 * and short localized forms.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Gatling/Cooldown Duration")]
public class GatlingCooldownDurationSpiritSTat : SpiritStat
{
    private RampingAttackHandler myAtkHandler;
    public override string GetStatValueLong()
    {
        // The cast drops the fraction, so 2.9 seconds shows as 2. The short form truncates the
        // same way.
        int seconds = (int)myAtkHandler.cooldownDuration;
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.GATLING.COOLDOWNDURATIONLONG"), seconds);
    }

    public override string GetStatValueShort()
    {
        int seconds = (int)myAtkHandler.cooldownDuration;
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), seconds);
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myAtkHandler = modules.GetComponent<RampingAttackHandler>();
    }
}
