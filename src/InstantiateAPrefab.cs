/*
 * Modifier asset that only carries a prefab reference for other code to read.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Instantiate a Prefab")]
public class InstantiateAPrefab : Modifier
{
    public GameObject prefab;
}
