/*
 * Upgrade asset that raises the tower's DivineBeamHandler beam count by beamsToAdd, or logs an
 * error when the tower has no handler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Divine/Create Divine Beam")]
public class CreateDivineBeam : TowerModifier
{
    public int beamsToAdd = 1;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        DivineBeamHandler t = mono.GetComponent<DivineBeamHandler>();

        if (t == null)
        {
            Debug.LogError("Error: No beam handler found");
            return;
        }

        t.IncreaseBeamCountBy(beamsToAdd);
    }
}
