/*
 * Tower modifier that overwrites the OnHitGroup's effect group time with a fixed value.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set Effect Group Time")]
public class SetEffectGroupTime : TowerModifier
{
    public float setEffectGroupTimeTo;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mono.GetComponent<OnHitGroup>().effectGroupTime = setEffectGroupTimeTo;
    }
}
