/*
 * Reports the spirit's unconditional damage from the modules' damage group. The long text shows
 * the base stat, the multiplier and the combined total; the short text shows only the total.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Damage")]
public class DamageSpiritStat : SpiritStat
{
    DamageGroup myDamageGroup;
    public override string GetStatValueLong()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.DAMAGE.LONG"),
            myDamageGroup.GetUnconditionalStat(),
            myDamageGroup.GetUnconditionalMultiplier().ToString("N"),
            myDamageGroup.GetUnconditionalWithMulti());
    }

    public override string GetStatValueShort()
    {
        // The same total that fills the third slot of the long text.
        return myDamageGroup.GetUnconditionalWithMulti().ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myDamageGroup = modules.damageGroup;
    }
}
