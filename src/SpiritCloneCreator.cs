/*
 * Builds a clone's object hierarchy under the clone handler: a root holding SpiritClone, a rotated
 * child, and the cloned model instanced under that, which is the layout SpiritClone's rotator
 * expects. The clone is pointed at the main tower's UpgradeHandler and BuildingTile. It is then
 * moved before being initialized, so its tile is known when the range module is made.
 */
using UnityEngine;

public class SpiritCloneCreator
{
    public SpiritCloneHandler myCloneHandler;

    public SpiritCloneCreator(SpiritCloneHandler _myCloneHandler)
    {
        myCloneHandler = _myCloneHandler;
    }

    public void CreateCloneAt(HexTile tile)
    {
        GameObject emptyObj = new GameObject();
        GameObject cloneObj = GameObject.Instantiate(emptyObj, myCloneHandler.transform);
        cloneObj.name = "Main Clone Object";

        GameObject cloneModelObj = GameObject.Instantiate(emptyObj, cloneObj.transform);
        cloneModelObj.name = "Rotated Object";

        GameObject.Instantiate(myCloneHandler.clonedModel, cloneModelObj.transform);

        var cloneScript = cloneObj.AddComponent<SpiritClone>();
        cloneScript.mainUpgradeHandler = myCloneHandler.GetComponent<UpgradeHandler>();
        cloneScript.mainBuildingTile = cloneScript.mainUpgradeHandler.GetComponentInParent<BuildingTile>();
        cloneScript.myCloneHandler = myCloneHandler;
        cloneScript.MoveTo(tile);

        cloneScript.InitializeClone();

        GameObject.Destroy(emptyObj);
    }
}
