/*
 * Adds damageMultiToAdd to the incDamageMultiToApply of the tower's CreateMiniCyclones effect.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered Effects/Mini Cyclone Modifier/Apply Inc Damage")]
public class MinisApplyIncDamage : ModifyMiniCyclones
{
    public float damageMultiToAdd;

    public override void HandleMiniCycloneModification()
    {
        miniCycloneHandler.incDamageMultiToApply += damageMultiToAdd;
    }
}
