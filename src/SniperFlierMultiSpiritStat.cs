/*
 * Shows the sniper's flier damage bonus as a percentage: the SniperFlierDamage modifier's
 * multiPerCount times the projectile handler's projectileCount.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenuAttribute(fileName = "New Spirit Stat", menuName = "Spirit Stats/Sniper/Flier Multi")]
public class SniperFlierMultiSpiritStat : SpiritStat
{
    PiercingProjectileHandler projHandler;
    SniperFlierDamage flierDamageMod;
    public override string GetStatValueLong()
    {
        // Rounded to the nearest percent, e.g. 0.25 per count with 3 projectiles gives 75.
        int multiPercent = Mathf.RoundToInt(flierDamageMod.multiPerCount * projHandler.projectileCount * 100);
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SNIPER.MULTI.LONG"),
            System.Environment.NewLine,
            System.Environment.NewLine,
            multiPercent);
    }

    public override string GetStatValueShort()
    {
        int multiPercent = Mathf.RoundToInt(flierDamageMod.multiPerCount * projHandler.projectileCount * 100);
        return string.Format("{0}%", multiPercent);
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        // Takes the first SniperFlierDamage among the tower modifiers and stops searching. If none
        // is found, flierDamageMod is left unchanged.
        for (int i = 0; i < modules.towerModifiers.Count; i++)
        {
            if (modules.towerModifiers[i] is SniperFlierDamage)
            {
                flierDamageMod = (SniperFlierDamage)modules.towerModifiers[i];
                break;
            }
        }

        projHandler = modules.GetComponent<PiercingProjectileHandler>();
    }
}
