/*
 * Shows the sniper's pierce value, which is one less than the piercing projectile handler's
 * bounceCount.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Sniper/Pierce")]
public class SniperPierceSpiritStat : SpiritStat
{
    PiercingProjectileHandler projHandler;

    public override string GetStatValueLong()
    {
        // E.g. a bounce count of 3 shows 2, and a bounce count of 0 shows -1. The short form
        // subtracts the same way.
        int pierce = projHandler.bounceCount - 1;
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SNIPER.PIERCE.LONG"), pierce);
    }

    public override string GetStatValueShort()
    {
        return (projHandler.bounceCount - 1).ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        projHandler = modules.GetComponent<PiercingProjectileHandler>();
    }
}
