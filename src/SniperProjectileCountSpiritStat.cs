/*
 * Shows the piercing projectile handler's projectileCount, either in a localized sentence or as
 * the bare number.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Sniper/Projectile Count")]
public class SniperProjectileCountSpiritStat : SpiritStat
{
    PiercingProjectileHandler projHandler;

    public override string GetStatValueLong()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SNIPER.PROJCOUNT.LONG"), projHandler.projectileCount);
    }

    public override string GetStatValueShort()
    {
        // SniperFlierMultiSpiritStat multiplies this same field into its percentage.
        return projHandler.projectileCount.ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        projHandler = modules.GetComponent<PiercingProjectileHandler>();
    }
}
