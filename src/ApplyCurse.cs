/*
 * On-hit modifier that curses each enemy the tower hits through the tower's CurseApplier.
 * InitializeMod must run before any hit, because HandleHit uses myApplier without a null check.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Apply Curse")]
public class ApplyCurse : OnHitModifier, IUniqueModifier, IInitializedMod
{
    CurseApplier myApplier;
    public override void HandleHit(Enemy enemy) // (OnHitModifier method)
    { // apply mod
        myApplier.CurseEnemy(enemy);
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myApplier = parentUpgradeHandler.GetComponent<CurseApplier>();
        if(myApplier == null)
        {
            Debug.LogError("Error: No Curse Applier found!");
        }
    }
}
