/*
 * Adds a repurchase count to the tower status for dragon towers.
 */
using UnityEngine;

[System.Serializable]
public class DragonTowerStatus : TowerStatus
{
    public int repurchaseCount;

    public void SetRepurchaseCount(Upgrade upgrade)
    {
        repurchaseCount = upgrade.purchaseCount;
    }
}
