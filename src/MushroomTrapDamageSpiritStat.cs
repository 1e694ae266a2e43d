/*
 * Shows the mushroom trap's damage. It reads the trap damage group on the mushroom upgrade
 * handler, not the modules' general damage group.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Mushroom/Trap Damage")]
public class MushroomTrapDamageSpiritStat : SpiritStat
{
    private DamageGroup myDamageGroup;
    public override string GetStatValueLong()
    {
        // The total is read once and used twice: as the headline in slot 0 and as the result in
        // slot 5. Slots 3 and 4 hold the base times multiplier breakdown.
        int total = myDamageGroup.GetUnconditionalWithMulti();
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.MUSHROOM.TRAPDAMAGELONG"),
            total,
            System.Environment.NewLine,
            System.Environment.NewLine,
            myDamageGroup.GetUnconditionalStat(),
            myDamageGroup.GetUnconditionalMultiplier().ToString("N"),
            total);
    }

    public override string GetStatValueShort()
    {
        return myDamageGroup.GetUnconditionalWithMulti().ToString();
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myDamageGroup = modules.GetComponent<MushroomUpgradeHandler>().trapDamageGroup;
    }
}
