/*
 * Holds a whole-number range amount, which is added to range groups such as the conditional range
 * group.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Range Modifier")]
public class RangeModifier : Modifier
{
    public int range;
}
