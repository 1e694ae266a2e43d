/*
 * Adds modifyRadiusBy to the radius of the tower's CreateMiniCyclones effect; a negative value
 * shrinks it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered Effects/Mini Cyclone Modifier/Modify Size")]
public class ModifyMiniCycloneSize : ModifyMiniCyclones
{
    public float modifyRadiusBy;

    public override void HandleMiniCycloneModification()
    {
        miniCycloneHandler.radius += modifyRadiusBy;
    }
}
