/*
 * An empowered-spin effect that starts a mini cyclone for each hit enemy that passes the tower's
 * targeting rules. Each one uses this asset's radius, spin count, damage multiplier and explosion
 * setting, and credits its damage to the tower's tracker.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered Effects/Create Mini Cyclones")]
public class CreateMiniCyclones : EmpoweredEffect
{
    [Header("Settings")]
    public float radius;
    public int spinCt;
    public float incDamageMultiToApply;
    public bool dmgExplodes;
    [Space]
    public MiniCyclone miniCyclonePf;

    TargetingHandler myTargetingHandler;
    TowerDamageTracker damageTracker;

    public override void HandleEffect(List<Enemy> enemiesHit)
    {
        // The tower's targeting handler and damage tracker are looked up through spinHandler on
        // the first call.
        if (myTargetingHandler == null)
            InitializeReferences();

        List<Enemy> validEnemies = myTargetingHandler.GetTargetFrom(enemiesHit);

        for (int i = 0; i < validEnemies.Count; i++)
        {
            miniCyclonePf.Get<MiniCyclone>(true).StartSequence(validEnemies[i], spinHandler, radius, spinCt, incDamageMultiToApply, dmgExplodes, damageTracker);
        }
    }

    void InitializeReferences()
    {
        myTargetingHandler = spinHandler.GetComponent<TargetingHandler>();
        damageTracker = spinHandler.GetComponent<TowerDamageTracker>();
    }
}
