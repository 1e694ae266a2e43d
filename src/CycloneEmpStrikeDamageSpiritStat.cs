/*
 * Builds the stat-panel text for the cyclone's empowered strike damage. It combines the damage
 * group with the spin handler's empoweredMultiplier, and InitializeReferences must cache both
 * before either getter runs.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Cyclone/Empowered Damage")]
public class CycloneEmpStrikeDamageSpiritStat : SpiritStat
{
    private DamageGroup myDamageGroup;
    private CycloneSpinHandler spinHandler;

    public override string GetStatValueLong()
    {
        float mult = spinHandler.empoweredMultiplier;
        // Shown as a whole percentage rounded to the nearest integer, e.g. a multiplier of 1.5
        // gives 150.
        int empPerc = Mathf.RoundToInt(mult * 100);
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.CYCLONE.EMPSTRIKEDAMAGE.LONG"),
            empPerc,
            System.Environment.NewLine,
            System.Environment.NewLine,
            myDamageGroup.GetUnconditionalStat(),
            myDamageGroup.GetUnconditionalMultiplier().ToString("N"),
            mult.ToString("N"),
            Mathf.RoundToInt(myDamageGroup.GetUnconditionalWithMulti() * mult));
    }

    public override string GetStatValueShort()
    {
        float mult = spinHandler.empoweredMultiplier;
        // The same figure that ends the long text: damage with its multiplier, scaled by the
        // empowered multiplier and rounded, e.g. 40 × 1.5 gives 60.
        return string.Format("{0}", Mathf.RoundToInt(myDamageGroup.GetUnconditionalWithMulti() * mult));
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myDamageGroup = modules.damageGroup;
        spinHandler = modules.GetComponent<CycloneSpinHandler>();
    }
}
