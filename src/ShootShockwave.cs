/*
 * An effect that fires a pooled shockwave from 2 units above the tower after a spin. If the spin
 * hit enemies, it aims at the first enemy the TargetingHandler picks from them, offset by
 * angleOffset. Otherwise it reuses the angle of the previous shot, which starts at 0. The
 * shockwave's size comes from the range level plus 1, and it carries bonusEmpoweredDamage and the
 * returns flag.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered Effects/Shockwave")]
public class ShootShockwave : EmpoweredEffect
{
    public CycloneShockwave shockwavePf;
    public int angleOffset;
    public float bonusEmpoweredDamage;
    public bool shockwaveReturns = false;

    private Vector3 shockwaveOffset = new Vector3(0, 2f, 0);
    private TargetingHandler myTargetingHandler;
    private RangeGroup myRangeGroup;
    private float angle;

    public override void HandleEffect(List<Enemy> enemiesHit)
    {
        // References are resolved on first use, because HandleTowerMod only stores spinHandler.
        if(myTargetingHandler == null)
        {
            InitializeReferences();
        }

        // The shockwave's spin handler is set before firing, so its hits and its returner deal
        // damage through this tower.
        CycloneShockwave shockwave = shockwavePf.Get<CycloneShockwave>(true);
        shockwave.transform.position = spinHandler.transform.position + shockwaveOffset;
        shockwave.spinHandler = spinHandler;

        if (enemiesHit.Count > 0)
        {
            Enemy enemy = SelectTargetEnemy(enemiesHit);
            if (enemy != null)
            {
                angle = PiercingProjectileHandler.GetPierceAngle(
                    shockwave.transform.position,
                    enemy.transform.position,
                    angleOffset
                );
            }
        }

        // RangeGroup finalValue 1 passes range 2, giving scale 1 in FireAtAngle; finalValue 3
        // passes 4.
        shockwave.FireAtAngle(angle, myRangeGroup.finalValue + 1, bonusEmpoweredDamage, shockwaveReturns);
    }

    private Enemy SelectTargetEnemy(List<Enemy> enemies)
    {
        if(enemies.Count == 0 || enemies == null)
        {
            return null;
        }

        // The result's first element is the shot's target; an empty result leaves the previous
        // angle in place.
        enemies = myTargetingHandler.GetTargetFrom(enemies);

        if(enemies.Count == 0)
        {
            return null;
        }

        return enemies[0];
    }

    private void InitializeReferences()
    {
        myTargetingHandler = spinHandler.GetComponent<TargetingHandler>();
        myRangeGroup = spinHandler.GetComponent<RangeGroup>();
    }
}
