/*
 * Shows the resale value of the BuildingTile holding the spirit. The tile is found by searching up
 * from the modules' object.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Soul Value")]
public class SoulValueSpiritStat : SpiritStat
{
    BuildingTile mySpirit;
    public override string GetStatValueLong()
    {
        // Both forms pass false to GetResaleValue, so the long and short texts agree.
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SOULVALUE.LONG"), mySpirit.GetResaleValue(false));
    }

    public override string GetStatValueShort()
    {
        return mySpirit.GetResaleValue(false).ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        mySpirit = modules.GetComponentInParent<BuildingTile>();
    }
}
