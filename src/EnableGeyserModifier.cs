/*
 * Removable tower upgrade that registers the tower's UpgradeHandler and tile with GeyserManager
 * when applied and unregisters them when removed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Explosive/Enable Volcanic Geyser")]
public class EnableGeyserModifier : TowerModifier, IRemoveableTowerMod
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        HexTile tile = mono.GetComponentInParent<HexTile>();
        UpgradeHandler handler = mono.GetComponent<UpgradeHandler>();

        // GeyserManager uses the handler as a dictionary key, so each tower can be registered only
        // once at a time.
        GeyserManager.I.AddSpirit(handler, tile);
    }

    public void RemoveModifier(MonoBehaviour mono)
    {
        HexTile tile = mono.GetComponentInParent<HexTile>();
        UpgradeHandler handler = mono.GetComponent<UpgradeHandler>();

        GeyserManager.I.RemoveSpirit(handler, tile);
    }
}
