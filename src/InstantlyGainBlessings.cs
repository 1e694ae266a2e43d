/*
 * Upgrade asset that grants blessingsToGain blessings through the tile blesser and ignores the
 * spirit it is applied to.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Other/Instantly Gain Blessings")]
public class InstantlyGainBlessings : TowerModifier
{
    public int blessingsToGain;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        TileBlesser.I.AddBlessings(blessingsToGain);
    }
}
