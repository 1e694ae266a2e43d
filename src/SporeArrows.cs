/*
 * After-effect modifier that releases spores at an archer projectile's position on each hit. It
 * uses the trap damager that MushroomUpgradeHandler assigns when applying it.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Archer Release Spores On Hit")]

public class SporeArrows : AfterEffectModifier, IUniqueModifier

{

    public TrapDamager trapDamager;



    public override void HandleAfterEffect(Projectile proj, Enemy enemy)

    {

        trapDamager.HandleSporeReleaseAt(proj.transform.position, true, 1);

    }

}
