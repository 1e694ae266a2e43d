/*
 * Finds the mushroom trap handler among the tower's children and enables its death clouds, or logs
 * an error and stops when there is none.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Enable Death Clouds")]
public class EnableDeathClouds : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomTrapHandler trapHandler = mono.GetComponentInChildren<MushroomTrapHandler>();
        if(trapHandler == null)
        {
            Debug.LogError("Error: No trap handler found");
            return;
        }
        trapHandler.EnableDeathClouds();
    }
}
