/*
 * Rolls a whole-number regen modifier within range, sets it on EnemyStatSetter while the event
 * runs, and passes it to EndlessScaler when isPermanent is set.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "Regen Mod", menuName = "Event Mods/Enemy/Regen")]
public class RegenEventMod : EnemyEventMod, IPermanentEnemyMod
{
    public Vector2 range;
    public int regenMod;
    public bool isPermanent;

    public override string ModDesc
    {
        get
        {
            if (isPermanent)
            {
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.REGEN.PERMANENT"), regenMod);
            }

            else
            {
                return string.Format(LocalizationManager.GetTranslation("BREACHMODS.ENEMY.REGEN.TEMP"), regenMod);
            }
        }
    }

    public override void ApplyEnemyMod()
    {
        EnemyStatSetter.I.regenModifier = regenMod;
    }

    public void ApplyPermanently()
    {
        if (isPermanent == false)
            return;


        EndlessScaler.I.ScaleRegenBy(regenMod);
    }

    public override void ClearEnemyMod()
    {
        EnemyStatSetter.I.regenModifier = 0;
    }

    public override bool ModIsValid()
    {
        // The float draw is truncated toward zero, so with range (2, 5) a draw of 4.7 becomes 4,
        // and 5 comes up only on an exact draw of 5.
        regenMod = (int)Random.Range(range.x, range.y);
        return true;
    }
}
