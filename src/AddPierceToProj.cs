/*
 * Grants the projectile one extra bounce when it hits an actual enemy whose conditionals all pass;
 * a hit with no enemy changes nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/After Effect/Add Pierce to Proj")]
public class AddPierceToProj : AfterEffectModifier
{
    public override void HandleAfterEffect(Projectile proj, Enemy enemy)
    {
        if (enemy == null)
            return;

        if (ConditionalsFullfilled(enemy))
        {
            proj.collisionScript.bouncesLeft++;
        }
    }
}
