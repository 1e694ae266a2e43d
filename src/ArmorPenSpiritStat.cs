/*
 * Builds the armor-penetration text for a spirit's stat panel. It reads the armor-pen group and
 * the on-hit handler that InitializeReferences takes from the upgrade handler, so that call must
 * come before either getter. When the on-hit handler ignores armor, both the long and the short
 * text show a fixed translated phrase in place of the group's numeric final value.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Armor Pen")]
public class ArmorPenSpiritStat : SpiritStat
{
    private ArmorPenGroup myArmorPenGroup;
    private OnHitHandler myOnHitHandler;

    public override string GetStatValueLong()
    {
        string effectAmount;
        if (myOnHitHandler.ignoresArmor)
        {
            effectAmount = LocalizationManager.GetTranslation("SPIRITSTATS.ARMORPEN.LONGIGNOREALL");

        }
        else
        {
            effectAmount = $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.ARMORPEN.LONGAMOUNT"), myArmorPenGroup.finalValue)}";
        }
        // The explanation template gets two line breaks as its arguments, and the effect text is
        // appended after it.
        return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.ARMORPEN.LONGEXP"), System.Environment.NewLine , System.Environment.NewLine)}{effectAmount}";
        
    }



    public override string GetStatValueShort()
    {
        if (myOnHitHandler.ignoresArmor)
        {
            return $"{LocalizationManager.GetTranslation("SPIRITSTATS.ARMORPEN.SHORTALL")}";
        }
        else
        {
            return $"{myArmorPenGroup.finalValue}";
        }
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myArmorPenGroup = modules.armorPenGroup;
        myOnHitHandler = modules.GetComponent<OnHitHandler>();
    }
}
