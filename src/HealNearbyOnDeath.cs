/*
 * On death, plays an explosion and heals every enemy AreaOfEffect finds within healRadius by a
 * percentage of its missing health, reusing one list between calls.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Enemy Ability", menuName = "Enemy Abilities/On Death/Heal Nearby")]
public class HealNearbyOnDeath : OnDeathAbility, IUniqueModifier
{
    public float healPercentage;
    public float healRadius;
    [Space]
    public VFX explosionVfx;
    
    public override string AbilityDesc => LocalizationManager.GetTranslation("ENEMY.ABILITIES.ONDEATH.HEALNEARBY");

    private List<Enemy> eList = new List<Enemy>();
    
    public override void HandleAbility(Enemy myEnemyScript)
    {
        eList.Clear();
        explosionVfx.Play(myEnemyScript.transform.position);
        AreaOfEffect.GetEnemiesIn(myEnemyScript.transform.position, healRadius, eList);
        // healPercentage is a whole percent: 25 with 60 health missing heals floor(60 × 0.25) =
        // 15.
        float pctValue = healPercentage * 0.01f;
        for (int i = 0; i < eList.Count; i++)
        {
            int missingHealth = eList[i].health.maxHealth - eList[i].health.currentHealth;
            eList[i].health.HealBy(Mathf.FloorToInt(missingHealth * pctValue));
        }
    }
}
