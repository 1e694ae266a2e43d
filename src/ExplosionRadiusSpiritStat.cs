/*
 * Shows the unconditional radius of the modules' AoE group in the stat panel.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Explosion Radius")]
public class ExplosionRadiusSpiritStat : SpiritStat
{
    AoEGroup myAoeGroup;
    public override string GetStatValueLong()
    {
        // The radius fills slot 0. The two line breaks fill slots 1 and 2, so the translation
        // decides where they go.
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.EXPLOSIONRADIUS.LONG"), myAoeGroup.GetUnconditionalRadius().ToString("N"),
            System.Environment.NewLine, System.Environment.NewLine);
    }

    public override string GetStatValueShort()
    {
        return myAoeGroup.GetUnconditionalRadius().ToString("N");
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myAoeGroup = modules.aoeGroup;
    }
}
