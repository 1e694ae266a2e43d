/*
 * Wraps another modifier, along with a flag and a tower type for limiting it to one kind of tower.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Support")]
public class SupportModifier : Modifier
{
    public Modifier supportMod;
    public bool isTowerSpecific;
    public TowerType towerType;
}
