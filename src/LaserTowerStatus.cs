/*
 * Extends the base tower snapshot with clone tile positions and the clone count, a repurchase
 * count, and blessing-absorption counts for tiers 3 and 4.
 */
using System.Collections.Generic;

[System.Serializable]
public class LaserTowerStatus : TowerStatus
{
    public List<CubeIndex> cloneIndeces = new List<CubeIndex>();
    public int cloneCt;
    public int repurchaseCount;
    public int blessAbsorb3Count;
    public int blessAbsorb4Count;

    public void SetCloneIndex(SpiritCloneHandler cloneHandler)
    {
        // The count is stored apart from the tile list, so it can exceed the number of saved
        // tiles; the loader creates the extra clones without a tile.
        cloneCt = cloneHandler.cloneCt;
        cloneIndeces.Clear();
        for(int i = 0; i < cloneHandler.clones.Count; i++)
        {
            cloneIndeces.Add(cloneHandler.clones[i].myTile.index);
        }
    }

    public void SetRepurchaseCount(Upgrade upgrade)
    {
        repurchaseCount = upgrade.purchaseCount;
    }

    public void SetAbsorbCount(int ct, int upgradeTier)
    {
        if (upgradeTier == 3)
        { blessAbsorb3Count = ct; }
        else if (upgradeTier == 4)
        { blessAbsorb4Count = ct; }
        else
        { UnityEngine.Debug.LogError("Error: Incorrect upgrade tier"); }
    }
}
