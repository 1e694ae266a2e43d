/*
 * Describes the gatling's ramping attack speed as a range from the minimum speed group to the
 * maximum one, both taken from the ramping attack handler. The short text is "min - max". The long
 * text adds, for each group, its attacks per second and multiplier next to the shown speed.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Gatling/Min Speed")]
public class GatlingAtkSpeedSpiritStat : SpiritStat
{
    private AttackSpeedGroup minSpeedGroup, maxSpeedGroup;


    public override string GetStatValueLong()
    {
        // apsClamped comes from the minimum group and apsMax from the maximum group.
        float apsClamped = minSpeedGroup.aps;
        float apsMax = maxSpeedGroup.aps;
        string firstSpeed = apsClamped.ToString("N");
        string secondSpeed = apsMax.ToString("N");
        // The argument order must match the translation's slots. Slots 0 and 1 hold the two
        // speeds. Slots 2, 3 and 7 hold line breaks. Slots 4 to 6 hold the minimum group's
        // breakdown and slots 8 to 10 the maximum group's.
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.GATLING.ATTACKSPEEDLONG"), 
            firstSpeed, secondSpeed,
            System.Environment.NewLine, System.Environment.NewLine,
            minSpeedGroup.GetAttacksPerSecond().ToString("N"),
            minSpeedGroup.GetMultiplier().ToString("N"),
            firstSpeed,
            System.Environment.NewLine,
            maxSpeedGroup.GetAttacksPerSecond().ToString("N"),
            maxSpeedGroup.GetMultiplier().ToString("N"),
            secondSpeed);
    }

    public override string GetStatValueShort()
    {
        float apsClamped = minSpeedGroup.aps;
        float apsMax = maxSpeedGroup.aps;
        string maxString = apsMax.ToString("N");
        string minString = apsClamped.ToString("N");
        return minString + " - " + maxString;
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        RampingAttackHandler atkHandler = modules.GetComponent<RampingAttackHandler>();

        minSpeedGroup = atkHandler.minSpeedGroup;
        // The maximum is the handler's attackSpeedGroup; no separately named max group exists.
        maxSpeedGroup = atkHandler.attackSpeedGroup;
    }
}
