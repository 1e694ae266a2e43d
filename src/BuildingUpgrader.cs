/*
 * Exposes turret and super turret costs through one static instance; any later copy destroys its
 * own GameObject.
 */
using UnityEngine;

public class BuildingUpgrader : MonoBehaviour
{
    public static BuildingUpgrader I;

    public int turretCost;
    public int superTurretCost;

    private void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
}
