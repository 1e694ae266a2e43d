/*
 * Ability for health at half or below that makes a ground enemy dash forward tileCount tiles
 * through its movement's dash handler; fliers are left unaffected.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/Below 50% Abilities/Dash")]
public class DashBelow50Ability : Below50Ability
{
    public int tileCount;
    public override string AbilityDesc => LocalizationManager.GetTranslation("ENEMY.ABILITIES.BELOW50.DASH");

    public override void HandleAbility(Enemy parentEnemy)
    {
        if (parentEnemy.stats.isFlier) { return; }
        parentEnemy.movement.dashHandler.Dash(tileCount);
    }
}
