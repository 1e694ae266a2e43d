/*
 * Data-only asset carrying an armor penetration amount; no behaviour.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Armor Pen Modifier")]
public class ArmorPenModifier : Modifier
{
    public int armorPen;
}
