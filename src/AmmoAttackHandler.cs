/*
 * Attack handler that spends one ammo per attack and refills ammo on a timer. A reload coroutine
 * adds one round every secPerAtk seconds until an increment would pass maxAmmo. The attack
 * coroutine ends itself when ammo runs out or Attack() fails, and Reload starts attacking again
 * when ammo climbs back to one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmmoAttackHandler : AttackHandler
{
    public int currentAmmo;
    public int maxAmmo;
    public float minAtkWait;

    [SerializeField] WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    Coroutine reloadCo = null;


    private void Start()
    {
        SetAttackSpeed();
        reloadCo = StartCoroutine(DelayReload());
    }
    public override IEnumerator DelayAttack()
    {
        while (true)
        {
            if (currentAmmo <= 0 || !Attack())
            {
                if (attackCo != null)
                {
                    StopCoroutine(attackCo);
                    attackCo = null;
                }
                yield break;
            }
            else
            {
                currentAmmo--;
                StartReloading();
                // Counts 0.02 per fixed step, so a minAtkWait of 0.1 waits about five fixed steps
                // between shots.
                for (float f = 0; f < minAtkWait; f += .02f)
                {
                    yield return fixedWait;
                }
            }
        }
    }
    void StartReloading()
    {
        if (reloadCo != null)
            return;
        reloadCo = StartCoroutine(DelayReload());
    }
    public void Reload()
    {
        currentAmmo++;
        // Reloading stops only when an increment overshoots: with maxAmmo 3, the tick at 3 goes to
        // 4, is clamped back to 3 and stops the coroutine.
        if (currentAmmo > maxAmmo)
        {
            currentAmmo = maxAmmo;
            if (reloadCo != null)
            {
                StopCoroutine(reloadCo);
                reloadCo = null;
            }
        }
        if (currentAmmo == 1)
        {
            StartAttacking();
        }
    }
    IEnumerator DelayReload()
    {
        while (true)
        {
            for (float f = 0; f < secPerAtk; f += .02f)
            {
                yield return fixedWait;
            }
            Reload();
        }
    }
}
