/*
 * Shows the projectile handler's bounce count minus one as the chain stat, in both the translated
 * long text and the short text; for example, a bounce count of 3 reads as 2.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Chain")]
public class ChainSpiritStat : SpiritStat
{
    private ProjectileHandler myProjHandler;

    public override string GetStatValueLong()
    {
        return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.CHAIN.LONG"), myProjHandler.bounceCount - 1)}";
    }

    public override string GetStatValueShort()
    {
        return $"{myProjHandler.bounceCount - 1}";
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myProjHandler = modules.projectileHandler;
    }
}
