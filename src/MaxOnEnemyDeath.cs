/*
 * Gatling tower modifier that puts the tower straight into max speed when an enemy dies in its
 * range. It listens on the RangeHandler's death listener. It calls BeginMaxSpeed through the
 * stored RampingAttackHandler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Gatling/Enter Max on Enemy Death")]
public class MaxOnEnemyDeath : TowerModifier, IUniqueModifier
{
    RampingAttackHandler rampingAttack;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        rampingAttack = mono.GetComponent<RampingAttackHandler>();
        if (rampingAttack == null)
        {
            Debug.LogError("Error: attempting to place gatling mod on non gatling tower");
        }

        mono.GetComponent<RangeHandler>().deathListener.onEnemyDiedInRange += EnterMax;
    }

    void EnterMax(Enemy e)
    {
        // A death while already at max does not restart max speed.
        if (rampingAttack.isAtMax)
        {
            return;
        }

        rampingAttack.BeginMaxSpeed();
    }
}
