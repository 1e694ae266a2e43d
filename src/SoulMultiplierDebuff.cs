/*
 * This scalable debuff adds bonusSoulMulti to an enemy's soul multiplier while it is applied and
 * subtracts the same amount on removal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Soul Multiplier")]
public class SoulMultiplierDebuff : Debuff, IScaledDebuff
{
    [Range(0, 1)]
    public float bonusSoulMulti;
    private float defaultBonus;
    public bool DefaultsAreSet { get; set; }
    public override void ApplyBuff(Enemy e)
    {
        e.lootHandler.soulMultiplier += bonusSoulMulti;
    }

    public override void RemoveBuff(Enemy e)
    {
        e.lootHandler.soulMultiplier -= bonusSoulMulti;
    }

    public void ScaleDebuff(float effectiveness)
    {
        Reset();

        // Scaling starts from the default with no rounding: a default of 0.4 at 0.5 gives 0.2.
        bonusSoulMulti *= effectiveness;
    }

    public void Reset()
    {
        if (!DefaultsAreSet) GetDefaultValues();

        bonusSoulMulti = defaultBonus;
    }

    public void GetDefaultValues()
    {
        defaultBonus = bonusSoulMulti;
        DefaultsAreSet = true;
    }
}
