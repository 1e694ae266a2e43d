/*
 * Shows whether the targeting handler can hit fliers as a localized yes or no. The long and short
 * forms return identical text.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Flier Targeting")]
public class FlierTargetingSpiritStat : SpiritStat
{
    TargetingHandler myTargetingHandler;
    public override string GetStatValueLong()
    {
        // The flag is read on every call, so the text follows later changes to the cached
        // handler's field.
        if (!myTargetingHandler.canTargetFliers)
        {
            return LocalizationManager.GetTranslation("SPIRITSTATS.NO");
        }
        return LocalizationManager.GetTranslation("SPIRITSTATS.YES");
    }

    public override string GetStatValueShort()
    {
        if (!myTargetingHandler.canTargetFliers)
        {
            return LocalizationManager.GetTranslation("SPIRITSTATS.NO");
        }
        return LocalizationManager.GetTranslation("SPIRITSTATS.YES");
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myTargetingHandler = modules.targetingHandler;
    }
}
