/*
 * In meteor mode, each attack fires one projectile onto every tile of a ring targetRadius steps
 * from the tower. When createBigOne is set, a larger projectile is also fired every
 * bigOneAttackCount volleys. SetTargetTiles rebuilds the ring whenever the radius changes,
 * refreshes the indicators and raises onSetTargetTiles for listeners. After a range modifier
 * change, a check one frame later shrinks the radius if it now exceeds the tower's range. Outside
 * meteor mode the base attack runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeteorAttackHandler : AttackHandler
{
    public bool isMeteorMode;

    //big one code
    public bool createBigOne;
    public int bigOneAttackCount;
    public Projectile bigOneProj;

    //target tiles
    public int targetRadius;
    public Vector3 projStartOffset;
    public MeteorLocationIndicator indicator;
    public List<HexTile> targetTiles;
    public event System.Action onSetTargetTiles;

    //bigone stuff
    private Vector3 lastTarget;
    private int attackCount;

    protected override void Start()
    {
        base.Start();

        rangeHandler.rangeGroup.onModifierChange += CheckForMaxRadius;
    }

    public override bool Attack()
    {
        if (isMeteorMode)
        {
            return MeteorAttack();
        }
        else
        {
            return base.Attack();
        }
    }

    bool MeteorAttack()
    {
        // Before the wave starts, it returns true without firing anything.
        if (!WaveManager.I.waveHasStarted)
        {
            return true;
        }

        // fire huge meteor logic
        if (createBigOne)
        {
            CreateBigOne();
        }

        // hit all target tiles
        for (int i = 0; i < targetTiles.Count; i++)
        {
            AttackTile(targetTiles[i]);
        }

        return true;
    }
    private void AttackTile(HexTile tile)
    {
        Vector3 pos = tile.transform.position;
        projectileHandler.ProjectileTo(pos, pos + projStartOffset);
    }
    public void EnableMeteorMode()
    {
        isMeteorMode = true;
        attackCount = 0;
        // lastTarget starts at the tower, so a big meteor with no enemy ever targeted lands on the
        // tower's own position.
        lastTarget = transform.position;

        // Meteor mode starts with the ring at the tower's full range.
        int range = rangeHandler.rangeGroup.finalValue;
        SetTargetRadius(range);

        StartAttacking();
    }
    public void SetTargetRadius(int radius, bool activateIndicators = true)
    {
        targetRadius = radius;
        SetTargetTiles(activateIndicators);
    }
    private void CreateBigOne()
    {
        attackCount++;
        // Example: with bigOneAttackCount 3, the big meteor fires on every third volley, and the
        // count then starts again from 0.
        if (attackCount < bigOneAttackCount)
        {
            return;
        }
        attackCount = 0;

        var enemies = rangeHandler.GetEnemies();
        var targets = targetingHandler.GetTargetFrom(enemies);
        Vector3 target;

        if (targets.Count > 0)
        {
            // Aims at the first target the targeting handler picks. Without one, it reuses the
            // previous aim point.
            target = targets[0].colliderModel.center.transform.position;
        }
        else
        {
            target = lastTarget;
        }

        lastTarget = target;
        projectileHandler.ProjectileTo(target, target + projStartOffset, bigOneProj);
    }

    public void ModifyTargetRadius(int value)
    {
        int maxRadius = rangeHandler.rangeGroup.finalValue;

        // The radius wraps around: below 1 it jumps to the range, and past the range it returns to
        // 1. Example: with range 3, radius 3 plus 1 gives 1, and radius 1 minus 1 gives 3.
        targetRadius += value;

        if (targetRadius <= 0)
        {
            targetRadius = maxRadius;
        }
        else if (targetRadius > maxRadius)
        {
            targetRadius = 1;
        }

        SetTargetTiles();
    }
    private void CheckForMaxRadius()
    {
        StartCoroutine(DelayedMaxRadiusCheck());
    }
    private IEnumerator DelayedMaxRadiusCheck()
    {
        // finalValue is read one frame after the change event, not inside it.
        yield return null;

        // Only shrinks the radius. A range increase leaves it unchanged, and the indicators are
        // not shown again.
        if (rangeHandler.rangeGroup.finalValue < targetRadius)
        {
            SetTargetRadius(rangeHandler.rangeGroup.finalValue, false);
        }
    }

    public void SetTargetTiles(bool activateIndicators = true)
    {
        targetTiles.Clear();

        var thisTile = rangeHandler.thisTile;
        var tilesInRange = HexGrid.inst.TilesInRange(thisTile, targetRadius);

        //create a ring instead of a circle
        for (int i = 0; i < tilesInRange.Count; i++)
        {
            // Keeps only tiles whose Distance equals targetRadius * 2, which gives a ring and not
            // a filled area. With targetRadius 2, tiles at Distance 4 are kept.
            if (HexGrid.inst.Distance(thisTile, tilesInRange[i]) == targetRadius * 2)
            {
                targetTiles.Add(tilesInRange[i]);
            }
        }

        if (activateIndicators)
        {
            indicator.ActivateIndicators();
        }

        if (onSetTargetTiles != null)
        {
            onSetTargetTiles.Invoke();
        }
    }
    private void OnDestroy()
    {
        rangeHandler.rangeGroup.onModifierChange -= CheckForMaxRadius;
    }
}
