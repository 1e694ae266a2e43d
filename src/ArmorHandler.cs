/*
 * Reduces incoming damage by flat armor minus penetration, floored at a minimum shared by every
 * handler, or optionally adds damage for negative armor.
 */
using UnityEngine;

public class ArmorHandler : MonoBehaviour
{
    public int armor;
    public bool negArmorIncreasesDamage;
    public int bonusDmgPerNegArmor = 1;

    private static int minDamage;

    public int CalculateReduction(int preMitigation, int armorPen, out bool wasReduced)
    {
        int fDamage = preMitigation;
        wasReduced = false;

        if (armor > 0)
        {
            int effectiveArmor = armor - armorPen;
            // Penetration at or above armor leaves damage untouched and wasReduced false; for
            // example armor 5, pen 2 and damage 10 give 7.
            if (effectiveArmor < 1) { return fDamage; }
            wasReduced = true;
            fDamage -= effectiveArmor;
            if (fDamage < minDamage) { fDamage = minDamage; }
        }
        else if (armor < 0)
        {
            if (negArmorIncreasesDamage) { fDamage += (Mathf.Abs(armor) * bonusDmgPerNegArmor); }
        }
        return fDamage;
    }

    public static void SetMinimumDamage(int dmg)
    {
        minDamage = dmg;
    }

    private void OnEnable()
    {
        negArmorIncreasesDamage = false;
    }
}
