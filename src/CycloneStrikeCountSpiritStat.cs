/*
 * Shows the cyclone spin handler's spinCount as the strike count, either in a localized sentence
 * or as the bare number.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Cyclone/Strike Count")]
public class CycloneStrikeCountSpiritStat : SpiritStat
{
    private CycloneSpinHandler spinHandler;
    public override string GetStatValueLong()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.CYCLONE.STRIKECOUNT.LONG"), spinHandler.spinCount);
    }

    public override string GetStatValueShort()
    {
        // A plain integer with no translation lookup.
        return spinHandler.spinCount.ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        spinHandler = modules.GetComponent<CycloneSpinHandler>();
    }
}
