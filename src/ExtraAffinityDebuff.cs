/*
 * This debuff asset raises the affinity an enemy gives per kill by extraAffinity and subtracts the
 * same amount on removal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Generate Extra Affinity")]
public class ExtraAffinityDebuff : Debuff
{
    public int extraAffinity;
    public override void ApplyBuff(Enemy e)
    {
        e.lootHandler.affinityPerKill += extraAffinity;
    }

    public override void RemoveBuff(Enemy e)
    {
        e.lootHandler.affinityPerKill -= extraAffinity;
    }
}
