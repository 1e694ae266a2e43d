/*
 * Upgrade condition that passes while the static BeamTileManager list of valid tiles is non-empty.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Upgrade Condition", menuName = "Upgrade Conditions/Divine Tiles Available")]
public class DivineTilesAvailableCondition : UpgradeCondition
{
    public override bool ConditionFulfilled(UpgradeHandler upgradeHandler)
    {
        return BeamTileManager.validTiles.Count > 0;
    }
}
