/*
 * Sets the dmgExplodes flag of the tower's CreateMiniCyclones effect to setExplosionTo.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered Effects/Mini Cyclone Modifier/Toggle Explosion")]
public class EnableMiniExplosion : ModifyMiniCyclones
{
    public bool setExplosionTo = true;

    public override void HandleMiniCycloneModification()
    {
        miniCycloneHandler.dmgExplodes = setExplosionTo;
    }
}
