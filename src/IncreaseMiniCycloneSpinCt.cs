/*
 * Adds increaseCountBy to the spinCt of the tower's CreateMiniCyclones effect when the modifier is
 * applied.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered Effects/Mini Cyclone Modifier/Increase Spin Ct")]
public class IncreaseMiniCycloneSpinCt : ModifyMiniCyclones
{
    public int increaseCountBy;

    public override void HandleMiniCycloneModification()
    {
        miniCycloneHandler.spinCt += increaseCountBy;
    }
}
