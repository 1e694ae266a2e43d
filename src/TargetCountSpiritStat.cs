/*
 * Shows the targeting handler's targetCount, either in a localized sentence or as a bare number.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Target Count")]
public class TargetCountSpiritStat : SpiritStat
{
    TargetingHandler myTarHandler;
    public override string GetStatValueLong()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.TARGETCOUNT.LONG"), myTarHandler.targetCount);
    }

    public override string GetStatValueShort()
    {
        return myTarHandler.targetCount.ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myTarHandler = modules.targetingHandler;
    }
}
