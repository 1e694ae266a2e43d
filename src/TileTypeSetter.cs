using UnityEngine;

/**
 * This script is placed on the HexGrid object to store the basic tile prefabs;
 * baseHex and baseAdd
 */
public class TileTypeSetter : MonoBehaviour
{
    public GameObject baseHex;
    public GameObject baseAdd;

    /// <summary>
    /// Returns a new, unparented instance of baseHex; HexGrid.CreateHexGO names, places and parents
    /// it.
    /// </summary>
    public GameObject SetHexType()
    {
        return Instantiate(baseHex);
    }
}
