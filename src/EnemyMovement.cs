/*
 * Moves an enemy along a list of waypoints toward the home base in fixed steps, consuming each
 * waypoint as it is reached and announcing new targets through onNewTarget. Once only the final
 * waypoint remains, the enemy counts as having reached the base when it comes within 4.33 units of
 * it, costing the player lives and deactivating the enemy. Crowd control ticks on fixed steps even
 * while the enemy is stopped, and movement modifiers are reset on enable and disable for pooling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float speed;
    public float speedMultiplier = 1;
    public float dashBonus;
    //Path
    public List<Vector3> path;
    public bool isFlier;
    //States
    public bool moving;
    public float distToNextPoint;
    public float distToBase;
    Vector3 target;
    public DashHandler dashHandler; 
    public CrowdControlHandler crowdControl;
    EnemyHealth health;
    public Enemy myEnemy;
    public EnemyContainer mySpawnContainer;

    /// <summary>
    /// Set by StartMovement and cleared on disable; EnemyHealth.DamageBy ignores damage while it is
    /// false.
    /// </summary>
    public bool spawned;
    public bool hasReachedPath;

    //Movement calc
    bool isNearBase;

    public bool hasBeenHasted;
    public bool hasRemovedHaste;


    private void Awake()
    {
        crowdControl = new CrowdControlHandler(this);
        dashHandler = new DashHandler(this);
        health = GetComponent<EnemyHealth>();
        myEnemy = GetComponent<Enemy>();
    }

    public event Action onMovementStart;
    public void StartMovement()
    {
        moving = true;
        spawned = true;
        GetTargetPosition();
        if (mySpawnContainer != null)
            mySpawnContainer.HandleSpawnEntrance();

        onMovementStart?.Invoke();
    }

    public void EndMovement()
    {
        moving = false;
    }

    private void FixedUpdate()
    {
        if (moving && !health.isDead)
        {
            // Treats each fixed step as 0.02 seconds: speed 5 with multiplier 1 and no dash moves
            // 0.1 units per step.
            float newSpeed = (((speed * speedMultiplier) + dashBonus) * 0.02f);
            transform.position = Vector3.MoveTowards(transform.position, target, newSpeed);
            distToNextPoint = Vector3.Distance(transform.position, target);
            distToBase = distToNextPoint + (8.66f * path.Count - 1);

            // A waypoint is consumed only when practically touched; the near-base check sits in
            // the else branch, so it fires while the enemy is still approaching the last point.
            if (distToNextPoint < 0.001f && path.Count > 0)
            {
                path.RemoveAt(0); 
                GetTargetPosition();
            }
            else
            if (isNearBase && (distToNextPoint < (4.33f)))
            {
                ReachedPath();
                return;
            }
        }

        crowdControl.TickDown(0.02f);
    }

    public delegate void NewMovementTarget(Vector3 target);
    public event NewMovementTarget onNewTarget;

    public void GetTargetPosition()
    {
        if (health.isDead)
            return;

        // With no point left the enemy holds its place.
        if (path.Count == 0)
        {
            target = transform.position;
            return;
        }

        target = path[0];
        onNewTarget?.Invoke(target);
        // The last waypoint is the base approach, which arms the reach check in FixedUpdate.
        if (path.Count == 1)
        {
            isNearBase = true;
        }
    }

    public void FindNewPath(HexTile start)
    {
        List<HexTile> tilePath = Pathfinder.FindPathFrom(start, HexGrid.inst.homeBaseTile, isFlier);
        List<Vector3> newPath = tilePath != null ? Pathfinder.ToVector(tilePath) : null;
        // On a failed search the current path and target are kept.
        if (newPath == null)
        {
            Debug.LogError("Error: New path is invalid!");
            return;
        }

        path = newPath;
        GetTargetPosition();
    }

    public event Action onReachedPath;


    private void ReachedPath()
    {
        moving = false; //Stop
        hasReachedPath = true;
        //Reduce life for player
        int dmg = 1;
        // Elite enemies cost five lives instead of one.
        if(myEnemy.stats.isElite)
        {
            dmg = 5;
        }

        LifeTracker.I.RemoveLife(dmg);
        LifeTracker.I.PlayHitAt(myEnemy.colliderModel.center.position,myEnemy.stats.isElite);
        // Stats are read before deactivation because Enemy.OnDisable clears them.
        onReachedPath?.Invoke();
        gameObject.SetActive(false);
    }


    private void OnDisable()
    {
        moving = false;
        spawned = false;
        isNearBase = false;
        mySpawnContainer = null;
        speedMultiplier = 1;
        dashBonus = 0;
        crowdControl.Reset();
        hasBeenHasted = false;
        hasRemovedHaste = false;
    }

    private void OnEnable()
    {
        hasReachedPath = false;
        isNearBase = false;
        crowdControl.Reset();
        speedMultiplier = 1;
        dashBonus = 0;
    }









}
