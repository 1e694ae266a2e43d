/*
 * Switches chain multiplying on in the tower's on-hit handler and adds chainMultiToAdd to its
 * per-chain multiplier. If that handler is missing, it logs an error instead.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Add Chain Multiplier")]
public class AddChainMultiplier : TowerModifier
{
    public float chainMultiToAdd;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        OnHitHandler onHit = mono.GetComponent<OnHitHandler>();
        if (onHit == null)
        {
            Debug.LogError("Error: on hit handler not found");
            return;
        }
        onHit.chainMultiplies = true;
        // The amount is added rather than set, so two mods of 0.1 raise the multiplier by 0.2.
        onHit.multiplierPerChain += chainMultiToAdd;
    }
}
