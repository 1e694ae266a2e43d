/*
 * Shows the range group's finalValue. Any value above 20 is replaced with the localized infinite
 * text.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Range")]
public class RangeSpiritStat : SpiritStat
{
    RangeGroup myRangeGroup;
    public override string GetStatValueLong()
    {
        int range = myRangeGroup.finalValue;
        // A range of 20 still shows as a number, while 21 or more shows as infinite. The short
        // form applies the same check.
        if (range > 20)
        {
            return LocalizationManager.GetTranslation("SPIRITSTATS.RANGE.INFINITE");
        }
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.RANGE"), range);
    }

    public override string GetStatValueShort()
    {
        int range = myRangeGroup.finalValue;
        if (range > 20)
        {
            return LocalizationManager.GetTranslation("SPIRITSTATS.RANGE.INFINITE");
        }
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.RANGE"), range);
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myRangeGroup = modules.rangeGroup;
    }
}
