/*
 * Reconfigures every stun ray manager under a tower according to four independent flags: the
 * attack animation trigger, the attack interval, which rays are switched on, and each ray's damage
 * multiplier. Each flag gates its own handler, and the handlers run in that order on every manager
 * found. If no manager is found, it logs an error and changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Laser/Edit Stun Ray")]
public class EditStunRay : TowerModifier
{
    public bool changeAttackAnim;
    public bool changeAttackRate;
    public bool enableRays;
    public bool changeDamage;

    [Space]
    public string attackStr;
    public float attackRate;
    public float damageMultiplier;
    public List<int> raysToEnable;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        StunRayManager[] rayManagers = mono.GetComponentsInChildren<StunRayManager>();
        if(rayManagers.Length == 0)
        {
            Debug.LogError("Error: No stun ray manager found!");
            return;
        }
        for(int i = 0; i < rayManagers.Length; i++)
        {
            StunRayManager rayManager = rayManagers[i];
            //Change attack anim
            if (changeAttackAnim)
            {
                HandleAnimChange(rayManager);
            }
            //Change attack rate
            if (changeAttackRate)
            {
                HandleAttackRateChange(rayManager);
            }
            //Activate rays
            if (enableRays)
            {
                HandleRayEnable(rayManager);
            }
            //Change DMG modifier
            if (changeDamage)
            {
                HandleDamageChange(rayManager);
            }
        }
    }

    private void HandleAnimChange(StunRayManager rayManager)
    {
        // The hash is computed once and written to every ray, so StunRay.Attack fires this trigger
        // from then on.
        int hash = Animator.StringToHash(attackStr);
        for(int i = 0; i < rayManager.rays.Count; i++)
        {
            rayManager.rays[i].attackHash = hash;
        }
    }

    private void HandleAttackRateChange(StunRayManager rayManager)
    {
        rayManager.attackRate = attackRate;
    }

    private void HandleRayEnable(StunRayManager rayManager)
    {
        // raysToEnable holds indices into rays, and it is each ray's parent object that gets
        // activated, because StunRayManager only fires rays that are active in the hierarchy.
        for(int i = 0; i < raysToEnable.Count; i++)
        {
            rayManager.rays[raysToEnable[i]].transform.parent.gameObject.SetActive(true);
        }
    }

    private void HandleDamageChange(StunRayManager rayManager)
    {
        for(int i = 0; i < rayManager.rays.Count; i++)
        {
            // Passing true also searches inactive children, so rays that are still switched off
            // receive the multiplier before they are enabled.
            rayManager.rays[i].GetComponentInChildren<DamageInCollider>(true).damageMultiplier = damageMultiplier;
        }
    }
}
