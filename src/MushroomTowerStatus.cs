/*
 * Adds trap tile positions and the trap count to the base tower snapshot; SetTrapIndex rebuilds
 * the list from the handler's current traps on each call.
 */
using System.Collections.Generic;

[System.Serializable]
public class MushroomTowerStatus : TowerStatus
{
    public List<CubeIndex> trapIndeces = new List<CubeIndex>();
    public int trapCount;

    public void SetTrapIndex(MushroomTrapHandler trapHandler)
    {
        trapIndeces.Clear();
        trapCount = trapHandler.trapCount;
        for(int i = 0; i < trapHandler.traps.Count; i++)
        {
            trapIndeces.Add(trapHandler.traps[i].myTile.index);
        }
    }
}
