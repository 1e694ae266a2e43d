/*
 * On-spawn ability whose localized description is formatted with abilityDuration and which runs
 * the base class's timed VFX and buff sequence.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/On Spawn/Immunity")]
public class ImmunityOnSpawn : OnSpawnAbility
{
    public override string AbilityDesc => 
        string.Format(LocalizationManager.GetTranslation("ENEMY.ABILITIES.ONSPAWN.IMMUNITY"), abilityDuration);
    
    protected override void ApplyBuff()
    {
        
    }

    protected override void RemoveBuff()
    {
        
    }
}
