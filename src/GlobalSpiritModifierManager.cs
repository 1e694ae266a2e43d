/*
 * Singleton that stores modifiers per spirit type and keeps them applied. AddModifier stores a
 * modifier and applies it to every matching building on the grid, and RemoveModifier undoes both.
 * Each painted tile receives all modifiers stored for its building's type.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalSpiritModifierManager : MonoBehaviour
{

    public static GlobalSpiritModifierManager I;

    /// <summary>
    /// A list may hold the same modifier more than once, and each Remove drops one occurrence.
    /// </summary>
    Dictionary<TowerType, List<Modifier>> modifierDict = new Dictionary<TowerType, List<Modifier>>();

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        TilePainter.I.onPaint += ApplyModsToSpirit;
    }

    private void ApplyModsToSpirit(HexTile tile)
    {
        var building = tile.buildingTile;

        // Tiles painted without a building, or with a type that has no stored modifiers, get
        // nothing.
        if (building == null)
            return;

        var type = tile.buildingTile.myTowerType;

        if(!modifierDict.ContainsKey(type))
            return;

        var mods = modifierDict[type];

        for(int i = 0; i < mods.Count; i++)
        {
            building.upgradeHandler.ApplyModifier(mods[i]);
        }
    }

    public void AddModifier(TowerType spiritType, Modifier mod)
    {
        if (!modifierDict.ContainsKey(spiritType))
            modifierDict.Add(spiritType, new List<Modifier>());

        modifierDict[spiritType].Add(mod);
        ApplyModToAll(spiritType, mod);

    }
    public void RemoveModifier(TowerType spiritType, Modifier mod)
    {
        modifierDict[spiritType].Remove(mod);
        RemoveModFromAll(spiritType, mod);
    }

    void ApplyModToAll(TowerType spiritType, Modifier mod)
    {
        // Walks every grid cell and applies the modifier to buildings whose type matches
        // spiritType.
        foreach(var pair in HexGrid.inst.grid)
        {
            var building = pair.Value.buildingTile;

            if (building == null)
                continue;

            if (spiritType == building.myTowerType)
                building.upgradeHandler.ApplyModifier(mod);
        }
    }

    void RemoveModFromAll(TowerType spiritType, Modifier mod)
    {
        foreach (var pair in HexGrid.inst.grid)
        {
            var building = pair.Value.buildingTile;

            if (building == null)
                continue;

            if (spiritType == building.myTowerType)
                building.upgradeHandler.RemoveModifier(mod);
        }
    }

    private void OnDestroy()
    {
        TilePainter.I.onPaint -= ApplyModsToSpirit;
    }
}
