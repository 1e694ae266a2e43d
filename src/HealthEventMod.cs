/*
 * Rolls a health modifier within modRange and sets it on EnemyStatSetter for the event; when
 * isPermanent is set, it can also pass the modifier to EndlessScaler.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "Health Mod", menuName = "Event Mods/Enemy/Health")]
public class HealthEventMod : EnemyEventMod, IPermanentEnemyMod
{
    public Vector2 modRange;
    public float healthMod;
    public bool isPermanent;

    public override string ModDesc
    {
        get
        {

            if (isPermanent)
            {
                // The modifier is shown as a percentage, so a roll of 0.25 appears as 25.
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.HEALTH.PERMANENT"), healthMod * 100f);
            }
            else
            {
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.HEALTH.TEMP"), healthMod * 100f);
            }
        }
    }

    public override void ApplyEnemyMod()
    {
        // This assignment replaces any earlier value rather than adding to it, and ClearEnemyMod
        // resets it to zero.
        EnemyStatSetter.I.healthModifier = healthMod;
    }

    public void ApplyPermanently()
    {
        if (isPermanent == false)
            return;

        EndlessScaler.I.ScaleHealthBy(healthMod);
    }

    public override void ClearEnemyMod()
    {
        EnemyStatSetter.I.healthModifier = 0f;
    }

    public override bool ModIsValid()
    {
        healthMod = Random.Range(modRange.x, modRange.y);
        return true;
    }
}
