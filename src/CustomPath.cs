/*
 * Asset that stores a hand-picked flier route: CreatePathVector copies the cube indices of the
 * listed tiles into pathVector and records the first tile as the spawn index.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Custom Path", menuName = "Custom Flier Path")]
public class CustomPath : ScriptableObject
{
    public CubeIndex spawnIndex;
    public List<HexTile> tiles;
    public List<Vector3> pathVector;

    public void CreatePathVector()
    {
        // Assumes tiles has at least one entry; an empty list throws here, before pathVector is
        // cleared.
        spawnIndex = new CubeIndex(tiles[0].index.x, tiles[0].index.y, tiles[0].index.z);

        pathVector.Clear();

        for (int i = 0; i < tiles.Count; i++)
        {
            pathVector.Add(new Vector3(tiles[i].index.x, tiles[i].index.y, tiles[i].index.z));
        }
    }
}
