/*
 * Curse debuff that passes each application and removal on an enemy to the BuffDamageWhileCursed
 * script that created it, which counts the cursed enemies.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Curse Energy Drain")]
public class EnergyDrainDebuff : Debuff
{
    [HideInInspector]
    public BuffDamageWhileCursed damageScript;

    public override void ApplyBuff(Enemy e)
    {
        damageScript.ApplyBuff();
    }

    public override void RemoveBuff(Enemy e)
    {
        damageScript.RemoveBuff();
    }
}
