/*
 * Records the enemy in DeathCloudManager while the debuff is applied. On removal the enemy is
 * counted back out, and an elite enemy that is dead at that moment first generates sporesPerDeath
 * global spores.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Debuff", menuName = "Debuffs/Death Cloud Debuff")]
public class DeathCloudDebuff : Debuff
{
    public int sporesPerDeath;  

    public override void ApplyBuff(Enemy e)
    {
        DeathCloudManager.I.AddEnemy(e);
    }
    public override void RemoveBuff(Enemy e)
    {
        if (e.health.isDead)
        {
            if (e.stats.isElite)
            {
                HandleGlobalSporeGen();
            }
           
        }
        DeathCloudManager.I.RemoveEnemy(e);
    }

    private void HandleGlobalSporeGen()
    {
        GlobalSporeGenerator.I.GenerateGlobalSpores(sporesPerDeath);
    }
}
