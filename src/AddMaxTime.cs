/*
 * Gatling tower modifier that rewards kills made while the tower is at maximum ramp speed.
 * HandleTowerMod finds the tower's RampingAttackHandler and range handler. It subscribes AddTime
 * to enemy deaths in range and ResetDamage to the ramp cooldown. It also registers a per-tower
 * copy of damageMod with the UpgradeHandler. Each kill at max extends the max-speed timer and
 * raises that copy's damage until the cooldown zeroes it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Gatling/Add Max Time")]
public class AddMaxTime : TowerModifier, IUniqueModifier
{
    public float timePerKill;
    public int damagePerKill;
    public DamageModifier damageMod;
    public VFX applyVfx;

    RampingAttackHandler rampingAttack;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        rampingAttack = mono.GetComponent<RampingAttackHandler>();
        if (rampingAttack == null)
        {
            Debug.LogError("Error: attempting to place gatling mod on non gatling tower");
        }

        RangeHandler range = mono.GetComponent<RangeHandler>();
        if (range == null)
        {
            // ConditionalRangeHandler is stored in a RangeHandler variable, so either handler type
            // supplies the deathListener.
            range = mono.GetComponent<ConditionalRangeHandler>();
        }
        range.deathListener.onEnemyDiedInRange += AddTime;
        // Cloning keeps per-kill bonuses on this tower's copy instead of the shared asset.
        damageMod = Instantiate(damageMod);
        mono.GetComponent<UpgradeHandler>().ApplyModifier(damageMod);
        rampingAttack.onCooldown += ResetDamage;
    }

    void AddTime(Enemy e)
    {
        // Kills during ramp-up or cooldown give nothing.
        if (!rampingAttack.isAtMax)
        {
            return;
        }

        // Example: timePerKill 0.5 and damagePerKill 2 over three kills at max give +1.5 timer and
        // +6 damage until the next cooldown.
        rampingAttack.maxTimer += timePerKill;
        damageMod.damage += damagePerKill;
        if(applyVfx != null)
        {
            applyVfx.Play(rampingAttack.transform.position);
        }
    }

    void ResetDamage()
    {
        damageMod.damage = 0;
    }

}
