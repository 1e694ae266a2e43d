/*
 * Shows the curse applier's slow strength as a whole percentage: the value is multiplied by 100
 * and cast to int, so 0.355 becomes 35. The long template also gets two line breaks, and the short
 * text appends a percent sign.
 */
using I2.Loc;
using UnityEngine;


[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Curse/Slow Strength")]
public class CurseSlowStrengthSpiritStat : SpiritStat
{
    private CurseApplier myCurseApplier;

    public override string GetStatValueLong()
    {
        return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.CURSE.SLOWSTRENGTH.LONG"), (int)(myCurseApplier.SlowStrength * 100f),
            System.Environment.NewLine, System.Environment.NewLine)}";
    }

    public override string GetStatValueShort()
    {
        return $"{(int)(myCurseApplier.SlowStrength * 100f)}%";
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myCurseApplier = modules.GetComponent<CurseApplier>();
    }
}
