/*
 * Shows the sniper's flier chain count, derived from the piercing projectile handler's
 * bounceCount.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Sniper/Flier Chain")]
public class SniperFlierChainSpiritStat : SpiritStat
{
    PiercingProjectileHandler projHandler;
    
    public override string GetStatValueLong()
    {
        // Integer division halves the bounce count and drops the remainder, e.g. 5 bounces give 2
        // chains. The short form does the same.
        int flierChains = projHandler.bounceCount / 2;
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SNIPER.FLIERCHAIN.LONG"),
            System.Environment.NewLine,
            System.Environment.NewLine,
            flierChains);
    }

    public override string GetStatValueShort()
    {
        return (projHandler.bounceCount / 2).ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        projHandler = modules.GetComponent<PiercingProjectileHandler>();
    }
}
