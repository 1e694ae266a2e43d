/*
 * Singleton that puts pooled highlight markers on hex tiles, in two independent sets. General
 * markers are kept in objs; Highlight(list) replaces the whole set and ClearAll hides it. Special
 * markers come from the specialHighlights prefabs, each with its own list in activeSpecials keyed
 * by the prefab's index, and are added or cleared per index. Markers are hidden by deactivating
 * them. The special methods depend on Start having built activeSpecials.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileHighlighter : MonoBehaviour
{
    public static TileHighlighter I;
    public PooledObject highlightPf;
    [SerializeField] private List<PooledObject> specialHighlights;
    private Dictionary<int, List<PooledObject>> activeSpecials; ///key is the index in the specialHighlights list
    private List<GameObject> objs = new List<GameObject>();

    private void Awake()
    {
        if (I != null)
        {
            // A duplicate is destroyed and leaves I pointing at the existing instance.
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        SetupDictionary();
    }

    public void Highlight(HexTile tile)
    {
        // Null tiles are skipped; inactive tiles are skipped too, unless terrain building is the
        // current input state.
        if (tile == null || (tile.isInactive && InputStateManager.currentState != InputStateManager.terrainBuildingState)) { return; }

        // Each marker is stored so ClearAll can hide it later.
        GameObject go = highlightPf.Get<PooledObject>(true).gameObject;
        go.transform.position = tile.transform.position;
        objs.Add(go);
    }

    public void Highlight(List<HexTile> tiles)
    {
        // This overload replaces the current markers rather than adding to them.
        ClearAll();

        for (int i = 0; i < tiles.Count; i++)
        {
            Highlight(tiles[i]);
        }
    }

    public void ClearAll()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].SetActive(false);
        }
        objs.Clear();
    }



    ///SPECIAL HIGHLIGHT STUFF --- SEPERATE FROM THE ABOVE LOGIC
    public void SpecialHighlight(int pfIndex, List<HexTile> tiles)
    {
        // Indices past the end of specialHighlights are ignored.
        if (pfIndex >= specialHighlights.Count)
        {
            return;
        }

        // Adds to the markers already shown for this index without clearing them first.
        List<PooledObject> l = activeSpecials[pfIndex];

        for (int i = 0; i < tiles.Count; i++)
        {
            PooledObject go = specialHighlights[pfIndex].Get<PooledObject>(true);
            go.transform.position = tiles[i].transform.position;
            l.Add(go);
        }
    }

    public void SpecialHighlight(int pfIndex, HexTile tile)
    {
        if (pfIndex >= specialHighlights.Count)
        {
            return;
        }

        List<PooledObject> l = activeSpecials[pfIndex];

        PooledObject go = specialHighlights[pfIndex].Get<PooledObject>(true);
        go.transform.position = tile.transform.position;
        l.Add(go);
    }

    public void ClearAllSpecialsOf(int pfIndex)
    {
        if (pfIndex >= specialHighlights.Count)
        {
            return;
        }

        List<PooledObject> l = activeSpecials[pfIndex];

        for (int i = 0; i < l.Count; i++)
        {
            l[i].gameObject.SetActive(false);
        }

        l.Clear();
    }

    private void SetupDictionary()
    {
        // Gives one empty list to each prefab index; three prefabs give the keys 0, 1 and 2.
        activeSpecials = new Dictionary<int, List<PooledObject>>();

        for (int i = 0; i < specialHighlights.Count; i++)
        {
            activeSpecials.Add(i, new List<PooledObject>());
        }
    }
}
