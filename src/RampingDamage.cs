/*
 * Gatling tower modifier that ramps bonus damage upward over time while the tower stays at max
 * speed. HandleTowerMod subscribes StartRamp to onMaxSpeed and ResetDamage to onCooldown. It adds
 * a cloned DamageModifier to the DamageGroup conditional modifiers. The ramp runs as a coroutine
 * hosted on the RampingAttackHandler, and rampCo keeps its handle for stopping.
 */
using System.Collections;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Gatling/Ramping Damage on Max")]
public class RampingDamage : TowerModifier, IUniqueModifier
{
    public int damagePerTick;
    public float tickRate;

    public DamageModifier damageModifier;

    WaitForSeconds waitTime;
    RampingAttackHandler attackHandler;
    Coroutine rampCo;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        attackHandler = mono.GetComponent<RampingAttackHandler>();
        if (attackHandler == null)
        {
            Debug.LogError("Error: attempting to add" +
                " gatling mod to non gatling tower");
        }

        // One cached WaitForSeconds is reused for every tick.
        waitTime = new WaitForSeconds(tickRate);
        attackHandler.onMaxSpeed += StartRamp;
        attackHandler.onCooldown += ResetDamage;

        damageModifier = Instantiate(damageModifier);
        mono.GetComponent<DamageGroup>().conditionalMods.Add(damageModifier);

        // If the tower is already at max when the mod is applied, the ramp starts now instead of
        // waiting for the next onMaxSpeed.
        if (attackHandler.isAtMax)
        {
            StartRamp();
        }
    }

    void StartRamp()
    {
        // Stopping any earlier coroutine keeps a single ramp running.
        if (rampCo != null)
        {
            attackHandler.StopCoroutine(rampCo);
        }
        rampCo = attackHandler.StartCoroutine(RampDamage());
    }

    IEnumerator RampDamage()
    {
        while (true)
        {
            // Damage rises once at start, then once per tickRate: damagePerTick 1 with tickRate
            // 0.5 gives about 5 after two seconds.
            damageModifier.damage += damagePerTick;
            yield return waitTime;
        }
    }

    void ResetDamage()
    {
        // Cooldown clears the bonus and ends the ramp.
        damageModifier.damage = 0;
        attackHandler.StopCoroutine(rampCo);
    }
}
