/*
 * Sets the flamethrower scaler on the tower or its children to tier one or tier two, as chosen in
 * the inspector. If no scaler is found, it logs an error.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Explosive/Set Flamethrower Scale")]
public class SetFThrowerScale : TowerModifier
{
    public enum TierNum { One, Two }

    public TierNum tier;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        FlamethrowerScaler scaler = mono.GetComponentInChildren<FlamethrowerScaler>();

        if(scaler == null)
        {
            Debug.LogError("Error: no flame scaler found");
            return;
        }

        switch (tier)
        {
            case TierNum.One:
                scaler.SetTier1();
                break;
            case TierNum.Two:
                scaler.SetTier2();
                break;
        }
    }
}
