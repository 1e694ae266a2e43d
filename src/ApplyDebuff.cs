/*
 * On hit, passes its debuff asset to the enemy's buff handler; no conditionals are checked here.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Apply Debuff")]
public class ApplyDebuff : OnHitModifier, IUniqueModifier
{
    public Debuff debuffToApply;

    public override void HandleHit(Enemy enemy)
    {
        enemy.buffHandler.ApplyBuff(debuffToApply);
    }
}
