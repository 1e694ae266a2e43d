/*
 * Modifier asset that sets shootSporesAtFliers to setTo on the first MushroomTrapHandler found on
 * the object or its children. It logs an error when there is none.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Set Shoot Spores At Fliers")]

public class SetShootSporesAtFliers : TowerModifier

{

    public bool setTo;



    public override void HandleTowerMod(MonoBehaviour mono)

    {

        MushroomTrapHandler handler = mono.GetComponentInChildren<MushroomTrapHandler>();



        if(handler == null)

        {

            Debug.LogError("No trap handler found");

            return;

        }



        handler.shootSporesAtFliers = setTo;

    }

}
