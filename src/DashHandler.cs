/*
 * Gives an enemy a short speed burst: a coroutine on its EnemyMovement writes a shrinking
 * dashBonus each physics step, then sets it back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DashHandler
{
    private EnemyMovement myMovementScript;
    private WaitForFixedUpdate waitTime = new WaitForFixedUpdate();

    public DashHandler(EnemyMovement _myMovementScript)
    {
        myMovementScript = _myMovementScript;
    }

    public void Dash(float tileCount)
    {
        myMovementScript.StartCoroutine(HandleDash(tileCount * 8.66f));
    }

    IEnumerator HandleDash(float units)
    {
        // The bonus starts at twice units and is multiplied by 0.9 each fixed step for about 25
        // steps, until dur reaches 0.5.
        for(float dashSpeed = units * 2, easeMulti = 0.9f, dur = 0f; dur < 0.5f; dur+=0.02f, dashSpeed*=easeMulti)
        {
            myMovementScript.dashBonus = dashSpeed;
            yield return waitTime;
        }

        myMovementScript.dashBonus = 0f;
    }
}
