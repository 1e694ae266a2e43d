using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowdControlHandler
{
    // ENEMY HANDLES //
    private EnemyMovement movement;
    private GameObject enemyGameObject;
    public EnemyStats myEnemyStats;

    // SHOCKED HANDLES //
    public float stunTime;

    // SLOW HANDLES
    public float slowTime;
    private float slowPercent;
    private bool isSlowed = false;

    // DISPLACEMENT HANDLES
    private bool isBeingDisplaced = false;

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="m"></param>
    public CrowdControlHandler(EnemyMovement m)
    {
        movement = m;
        enemyGameObject = movement.gameObject;
    }

    /// <summary>
    /// Ticks down stun and slow timers. Call this in the Update() method of the EnemyMovement class.
    /// </summary>
    /// <param name="t"> Time since last frame. </param>
    public void TickDown(float t)
    {
        // TICK DOWN STUN TIME //
        if (stunTime > 0)
        {
            // Only checked once the timer has run past zero, so a stun ending exactly on zero
            // leaves stunTime at 0 and movement is not resumed here.
            stunTime -= t;

            if (stunTime < 0)
            {
                // A stun that expires after the player has died must not restart movement.
                if (GameEndHandler.I.playerIsAlive)
                    movement.moving = true;
            }
        }

        // TICK DOWN SLOW TIME //
        if (slowTime > 0)
        {
            // A slow is removed once its timer drops below zero; the speed multiplier is restored
            // by dividing out the same factor.
            slowTime -= t;

            if (slowTime < 0)
            {
                RemoveSlow();
            }
        }
    }


    /// <summary>
    /// Applies a slow to the movement script that calls this method.
    /// </summary>
    /// <param name="newSlowPercent"> Percent slowed. Pass in the value as a decimal, not a percentage. </param>
    public void ApplySlow(float time, float newSlowPercent, bool appliesToElites = false)
    {
        // BLOCK SLOW APPLICATION ON ELITE ENEMIES, UNLESS EXPLICITLY ALLOWED //
        if (myEnemyStats == null)
            myEnemyStats = movement.myEnemy.stats;

        if (myEnemyStats.isElite && !appliesToElites)
            return;

        // Only one slow is tracked at a time; a weaker slow is ignored while a stronger one is
        // active.
        if (isSlowed == true)
        {
            if (newSlowPercent < slowPercent)
                return;
            else // IF A MORE POTENT SLOW IS APPLIED, REMOVE PREVIOUS EFFECT //
                RemoveSlow();
        }
        
        // A slowPercent of 1 makes this factor 0, and RemoveSlow would then divide by zero.
        float multi = 1 - newSlowPercent;
        movement.speedMultiplier *= multi;
        slowTime = time;
        slowPercent = newSlowPercent;
        isSlowed = true;
    }

    /// <summary>
    /// Removes a slow from the movement script that called it.
    /// </summary>
    private void RemoveSlow()
    {
        float multi = 1 - slowPercent;
        movement.speedMultiplier /= multi;
        isSlowed = false;
    }

    /// <summary>
    /// Applies a stun to the enemy, stopping its movement.
    /// </summary>
    /// <param name="t"> The time (in seconds) that the unit will be stunned. </param>
    public void AddStun(float t, bool appliesToElites = false)
    {
        // BLOCK STUN APPLICATION ON ELITE ENEMIES, UNLESS EXPLICITLY ALLOWED //
        if (myEnemyStats == null)
            myEnemyStats = movement.myEnemy.stats;

        if (myEnemyStats.isElite && !appliesToElites)
            return;

        movement.moving = false;

        // A negative leftover from the previous countdown is replaced rather than added, so a new
        // stun gets its full length.
        if (stunTime < 0)
            stunTime = t;
        else
            stunTime += t;
    }

    /// <summary>
    /// Displaces the enemy to a new tile. Used in forced movement effects. (IE Levi Hex)
    /// </summary>
    /// <param name="tile"></param>
    /// <param name="time"></param>
    public void DisplaceTo(HexTile tile, float time = 0.5f, bool appliesToElites = false)
    {
        // BLOCK DISPLACEMENT ON ELITE ENEMIES, UNLESS EXPLICITLY ALLOWED //
        if (myEnemyStats == null)
            myEnemyStats = movement.myEnemy.stats;

        // A second displacement while one is running is ignored so two tweens never fight over the
        // position.
        if (isBeingDisplaced || (myEnemyStats.isElite && !appliesToElites))
            return;

        // The stun matches the tween time so the enemy does not walk along its old path while
        // being moved.
        AddStun(time, appliesToElites);
        movement.StartCoroutine(HandleDisplacement(tile, time));
    }

    /// <summary>
    /// Handles a single displacement. Moves the enemy towards the passed in tile, then recalculates their path.
    /// </summary>
    /// <param name="tile"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator HandleDisplacement(HexTile tile, float time)
    {
        isBeingDisplaced = true;
        LeanTween.move(enemyGameObject, tile.transform, time).setEaseOutCirc();
        yield return new WaitForSeconds(time);
        // The path is rebuilt from the destination tile once the tween has finished.
        movement.FindNewPath(tile);
        isBeingDisplaced = false;
    }

    /// <summary>
    /// Resets all relevant stats. This is used after crowd control effects should be removed, but this
    /// script will not be used.
    /// </summary>
    public void Reset()
    {
        stunTime = 0;
        // RemoveSlow divides speedMultiplier unconditionally, so it is only called while a slow is active.
        if (isSlowed)
            RemoveSlow();
        slowTime = 0;
        isBeingDisplaced = false;
        myEnemyStats = null;
    }
}
