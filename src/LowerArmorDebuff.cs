/*
 * This scalable debuff lowers an enemy's armor by armorToLower while it is applied and restores
 * the same amount on removal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Lower Armor")]
public class LowerArmorDebuff : Debuff, IScaledDebuff
{
    public int armorToLower;
    private int defaultLower;
    public bool DefaultsAreSet { get; set; }
    public override void ApplyBuff(Enemy e)
    {
        e.armorHandler.armor -= armorToLower;
    }

    public override void RemoveBuff(Enemy e)
    {
        e.armorHandler.armor += armorToLower;
    }

    public void ScaleDebuff(float effectiveness)
    {
        Reset();

        // Scaling always starts from the stored default, so repeated calls don't compound: a
        // default of 10 at 0.55 gives 6 each time.
        armorToLower = Mathf.RoundToInt(armorToLower * effectiveness);
    }

    public void Reset()
    {
        // The first Reset captures the current value as the default.
        if (!DefaultsAreSet) GetDefaultValues();

        armorToLower = defaultLower;
    }

    public void GetDefaultValues()
    {
        defaultLower = armorToLower;
        DefaultsAreSet = true;
    }
}
