/*
 * Tower modifier that hands a configured Ability to the tower's AbilityCaster.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Modifier", menuName = "Abiilties/Set Ability")]
public class SetAbility : TowerModifier
{
    public Ability ability;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mono.GetComponent<AbilityCaster>().SetAbility(ability);
    }
}
