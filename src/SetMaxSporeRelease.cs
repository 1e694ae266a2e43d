/*
 * Modifier asset that copies its releaseAllSpores flag onto the building's trap handler. This
 * switches GetSporeReleaseCount between releasing every spore and the capped count. It logs an
 * error if the object has no MushroomUpgradeHandler.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Set Release All Spores")]

public class SetMaxSporeRelease : TowerModifier

{

    public bool releaseAllSpores;



    public override void HandleTowerMod(MonoBehaviour mono)

    {

        MushroomUpgradeHandler upgrader = mono.GetComponent<MushroomUpgradeHandler>();



        if(upgrader == null)

        {

            Debug.LogError("Error: No mushroom upgrade handler found!");

            return;

        }



        upgrader.trapHandler.releaseAllSpores = releaseAllSpores;

    }

}
