/*
 * Debuff that, while on an enemy, adds it as a bonus target of the divine tower's first beam
 * finder and removes it on expiry. InitializeMod must run first to set the finder.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Divine/Keep Hitting Fliers Debuff")]
public class HitFliersDebuff : Debuff, IInitializedMod
{
    BeamEnemyFinder finder;
    public override void ApplyBuff(Enemy e)
    {
        finder.AddBonusEnemy(e);
        return;
    }

    public override void RemoveBuff(Enemy e)
    {
        finder.RemoveBonusEnemy(e);
        return;
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        finder = parentUpgradeHandler.GetComponent<DivineBeamHandler>().beams[0].GetComponent<BeamEnemyFinder>();
        if (finder == null)
        {
            Debug.LogError("Error: Beam enemy finder not found!");
        }
    }
}
