/*
 * Shows the divine support group's damage multiplier as a whole percentage, either in a localized
 * sentence or as "N%".
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Divine/Multi Supp")]
public class DivineMultiSupportSpiritStat : SpiritStat
{
    private DivineSupportGroup mySupportGroup;
    public override string GetStatValueLong()
    {
        // The int cast truncates toward zero instead of rounding, so 0.259 gives 25 in both forms.
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.DIVINE.MULTISUPPORT.LONG"), (int)(mySupportGroup.GetDamageMultiSupport() * 100));
    }

    public override string GetStatValueShort()
    {
        return string.Format("{0}%", (int)(mySupportGroup.GetDamageMultiSupport() * 100));
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        mySupportGroup = modules.GetComponent<DivineSupportGroup>();
    }
}
