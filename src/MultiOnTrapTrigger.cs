/*
 * Grants a timed damage multiplier whenever a trap triggers. A private copy of damageMulti is
 * applied to the tower's UpgradeHandler once, then switched between multiValue and 0 instead of
 * being added and removed. Each trigger sets the value and resets timeLeft to duration. MultiLoop
 * counts down by 0.02 per fixed step and sets the value to zero when time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Multiplier on trap trigger")]
public class MultiOnTrapTrigger : TowerModifier, IUniqueModifier
{
    public float multiValue;
    public float duration;

    public DamageMultiplier damageMulti;

    private MushroomTrapHandler myTrapHandler;

    private float timeLeft;

    WaitForFixedUpdate waitTime = new WaitForFixedUpdate();


    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myTrapHandler = mono.GetComponentInChildren<MushroomTrapHandler>();
        if(myTrapHandler == null)
        {
            Debug.LogError("Error: no trap handler found!");
            return;
        }

        damageMulti = Instantiate(damageMulti);
        mono.GetComponent<UpgradeHandler>().ApplyModifier(damageMulti);

        myTrapHandler.onTrapTrigger += SetTimer;

        myTrapHandler.StartCoroutine(MultiLoop());
    }

    IEnumerator MultiLoop()
    {
        while (true)
        {
            yield return waitTime;

            // The loop stays idle while timeLeft is not positive, so RemoveMultiplier runs once
            // per expiry; for example, duration 1 expires after 50 steps.
            if (timeLeft <= 0)
            {
                continue;
            }

            timeLeft -= 0.02f;

            if(timeLeft <= 0)
            {
                RemoveMultiplier();
            }
        }
    }

    void SetTimer()
    {
        ApplyMultiplier();
        timeLeft = duration;
    }

    void ApplyMultiplier()
    {
        damageMulti.damageMultiplier = multiValue;
    }

    void RemoveMultiplier()
    {
        damageMulti.damageMultiplier = 0;
    }

    private void OnDestroy()
    {
        myTrapHandler.onTrapTrigger -= SetTimer;
    }
}
