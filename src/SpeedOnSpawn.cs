/*
 * On-spawn haste for ground enemies: multiplies speed by speedMultiplier, then divides it back out
 * when the duration ends.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/On Spawn/Speed on Spawn")]
public class SpeedOnSpawn : OnSpawnAbility
{
    public override string AbilityDesc => LocalizationManager.GetTranslation("ENEMY.ABILITIES.ONSPAWN.HASTE");
    public float speedMultiplier;

    protected override void ApplyBuff()
    {
        // Flags on the movement make a second haste, or a second removal, do nothing while they
        // stay set.
        if (myEnemyScript.stats.isFlier || myEnemyScript.movement.hasBeenHasted) { return; }
        myEnemyScript.movement.speedMultiplier *= speedMultiplier;
        myEnemyScript.movement.hasBeenHasted = true;
    }

    protected override void RemoveBuff()
    {
        if (myEnemyScript.stats.isFlier || myEnemyScript.movement.hasRemovedHaste) { return; }
        myEnemyScript.movement.speedMultiplier /= speedMultiplier;
        myEnemyScript.movement.hasRemovedHaste = true;
    }
}
