using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Divine/Enable Energy Emitter")]
public class EnableEnergyEmitter : TowerModifier
{
    /// <summary>
    /// Assumes an EnergyEmitter on the same object; without one this call throws.
    /// </summary>
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        //make the avatar emit its stun/ damage waves
        mono.GetComponent<EnergyEmitter>().EnableEmitter();
    }
}
