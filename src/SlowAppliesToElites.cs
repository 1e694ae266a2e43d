/*
 * Tower upgrade that sets the CurseApplier flag letting its curse slow affect elite enemies.
 * Without an applier, it logs an error and changes nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Slow Applies to Elites")]
public class SlowAppliesToElites : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        CurseApplier applier = mono.GetComponent<CurseApplier>();

        if (applier == null)
        {
            Debug.LogError("Error: Applie not found!");
            return;
        }

        applier.slowAppliesToElites = true;
    }
}
