/*
 * Tower modifier that sets the piercing projectile handler's returnToSender flag, true by default.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set Return To Sender")]
public class SetReturnToSender : TowerModifier
{
    public bool returnToSender = true;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        PiercingProjectileHandler handler = mono.GetComponent<PiercingProjectileHandler>();
        // The error is logged when the tower has no PiercingProjectileHandler.
        if(handler == null)
        {
            Debug.LogError("Error: Piercing proj handler not found!");
        }

        // Assigning false can turn returning projectiles back off.
        handler.returnToSender = returnToSender;
    }
}
