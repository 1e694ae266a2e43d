/*
 * Shows the curse applier's duration in a translated long text and inside the translated seconds
 * abbreviation. The value is cast to int, so fractions are cut off (2.9 shows as 2). The applier
 * is taken from the upgrade handler's own GameObject.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Curse/Curse Duration")]
public class CurseCurseDurationSpiritStat : SpiritStat
{
    private CurseApplier myCurseApplier;

    public override string GetStatValueLong()
    {
        return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.CURSE.CURSEDURATION.LONG"), (int) myCurseApplier.CurseDuration)}";
    }

    public override string GetStatValueShort()
    {
        return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), (int) myCurseApplier.CurseDuration)}";
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myCurseApplier = modules.GetComponent<CurseApplier>();
    }
}
