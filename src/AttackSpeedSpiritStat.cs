/*
 * Formats the attack-speed stat from the upgrade handler's attack-speed group. A locked speed
 * shows only aps in the long text, while the short text always shows aps.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Attack Speed")]
public class AttackSpeedSpiritStat : SpiritStat
{
    private AttackSpeedGroup myAttackSpeedGroup;
    
    public override string GetStatValueLong()
    {
        if (myAttackSpeedGroup.speedIsLocked)
        {
            return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.ATTACKSPEED.LOCKED"), myAttackSpeedGroup.aps.ToString("N"))}";
        }
        else
        {
            // The three arguments fill the template in this order: the result of
            // GetAttacksPerSecond, the multiplier, then aps, each in the "N" numeric format.
            return $"{string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.ATTACKSPEED.LONG"), myAttackSpeedGroup.GetAttacksPerSecond().ToString("N"), myAttackSpeedGroup.GetMultiplier().ToString("N"), myAttackSpeedGroup.aps.ToString("N"))}";
        }
            
    }



    public override string GetStatValueShort()
    {
        return $"{myAttackSpeedGroup.aps.ToString("N")}";
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        myAttackSpeedGroup = modules.attackSpeedGroup;
    }
}
