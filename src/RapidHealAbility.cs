/*
 * Ability for health at half or below that heals its enemy a fixed amount once per tick until
 * duration has passed, using a coroutine on the enemy.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/Below 50% Abilities/Rapid Heal")]
public class RapidHealAbility : Below50Ability
{
    public float healPercentage;
    public float tickRate;
    public float duration;
    public override string AbilityDesc => LocalizationManager.GetTranslation("ENEMY.ABILITIES.BELOW50.MASSIVEREGEN");

    public override void HandleAbility(Enemy parentEnemy)
    {
        parentEnemy.StartCoroutine(RapidHeal(parentEnemy.health));
    }

    private WaitForFixedUpdate waitTime = new WaitForFixedUpdate();
    private IEnumerator RapidHeal(EnemyHealth healthScript)
    {
        float elapsedTime = 0;
        // healPercentage is a fraction here: 0.05 of 200 max health heals 10 per tick.
        int healAmount = Mathf.RoundToInt(healthScript.maxHealth * healPercentage);
        while (elapsedTime < duration)
        {
            // Counts time in 0.02-second fixed updates, so a tickRate of 0.5 waits about 25 of
            // them before each heal.
            for (float f = 0; f < tickRate; f += 0.02f)
            {
                yield return waitTime;
                elapsedTime += 0.02f;
            }
            healthScript.HealBy(healAmount);
        }
    }
}
