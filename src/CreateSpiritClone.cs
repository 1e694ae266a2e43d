/*
 * Upgrade asset that raises the spirit's maximum clone count through the clone handler on the same
 * object, logging an error when there is none.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Clone Spirit")]

public class CreateSpiritClone : TowerModifier
{

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var cloneHandler = mono.GetComponent<SpiritCloneHandler>();
        if(cloneHandler == null)
        {
            Debug.LogError("Error: No clone handler found");
            return;
        }

        cloneHandler.IncreaseMaxCloneCt();
    }
}
