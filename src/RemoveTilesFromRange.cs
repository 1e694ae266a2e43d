/*
 * Removable upgrade that adds exclusionRange to the excluded tiles of the range handler and
 * support group on the same object, and subtracts it again on removal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Remove Tiles From Range")]
public class RemoveTilesFromRange : TowerModifier, IRemoveableTowerMod
{
    public int exclusionRange;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        RangeHandler rangeHandler = mono.GetComponent<RangeHandler>();
        SupportGroup supportGroup = mono.GetComponent<SupportGroup>();

        // Either component may be missing, and each is changed only when present.
        if (rangeHandler != null)
            rangeHandler.AddExcludedTiles(exclusionRange);

        if (supportGroup != null)
            supportGroup.AddExcludedTiles(exclusionRange);

    }

    public void RemoveModifier(MonoBehaviour mono)
    {
        RangeHandler rangeHandler = mono.GetComponent<RangeHandler>();
        SupportGroup supportGroup = mono.GetComponent<SupportGroup>();

        // Passing the negated amount undoes the addition: applying 2 and then -2 returns to the
        // starting value.
        if (rangeHandler != null)
            rangeHandler.AddExcludedTiles(-exclusionRange);

        if (supportGroup != null)
            supportGroup.AddExcludedTiles(-exclusionRange);
    }
}
