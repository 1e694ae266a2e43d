/*
 * Rolls a speed modifier within modRange and sets it on EnemyStatSetter for the event; when
 * isPermanent is set, it can also pass the modifier to EndlessScaler.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "Speed Mod", menuName = "Event Mods/Enemy/Speed Mod")]
public class SpeedEventMod : EnemyEventMod, IPermanentEnemyMod
{
    public Vector2 modRange;
    public float speedMod;
    public bool isPermanent;

    public override string ModDesc
    {
        get
        {
            if (isPermanent)
            {
                // N1 gives one decimal place in the current culture's number format, so 1.34 shows
                // as 1.3.
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.SPEED.PERMANENT"), (speedMod.ToString("N1")));
            }

            else
            {
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.SPEED.TEMP"), (speedMod.ToString("N1")));

            }
        }
    }

    public override void ApplyEnemyMod()
    {
        EnemyStatSetter.I.speedModifier = speedMod;
    }

    public void ApplyPermanently()
    {
        if (isPermanent == false)
            return;

        EndlessScaler.I.ScaleSpeedBy(speedMod);
    }

    public override void ClearEnemyMod()
    {
        EnemyStatSetter.I.speedModifier = 0f;
    }

    public override bool ModIsValid()
    {
        // The float form of Random.Range includes both ends, so a range of (0.5, 1.5) can give
        // exactly 1.5.
        speedMod = Random.Range(modRange.x, modRange.y);
        return true;
    }
}
