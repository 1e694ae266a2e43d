/*
 * Builds a player mod group instead of drawing a stored one: mods1 is the fire choice, mods2
 * lightning and mods3 wind. An element still at tier 0 gets its tier-up mod plus a tier-one combo.
 * The three elements share one list of tier-one indices, so no tier-one combo is offered twice. An
 * element above tier 0 gets a random tier-two combo, which may repeat.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Player Mod Collection", menuName = "Player Mod Collection/Guaranteed T2 Collection")]
public class TierUpPlayerModCollection : PlayerModCollection
{
    public UpgradeElementTier fireTierUp;
    public UpgradeElementTier lightningTierUp;
    public UpgradeElementTier windTierUp;

    public List<ModList> tierOneCombos;
    public List<ModList> tierTwoCombos;





    public override PlayerModGroup GetRandomModGroup()
    {
        PlayerModGroup chosenGroup = new PlayerModGroup();

        // Indices into tierOneCombos, removed as they are used, so tierOneCombos needs at least
        // three entries. Example: with fire and wind at tier 0 and lightning at tier 1, fire
        // takes, say, 1, leaving {0, 2}; lightning takes a tier-two combo; wind takes 0 or 2.
        List <int> tierOneIndeces = new List<int>() { 0, 1, 2 };

        CreateFireMod(chosenGroup, tierOneIndeces);

        CreateLightningMod(chosenGroup, tierOneIndeces);

        CreateWindMod(chosenGroup, tierOneIndeces);

        pModTitleInit.InitializeModTitles(chosenGroup.mods1);
        pModTitleInit.InitializeModTitles(chosenGroup.mods2);
        pModTitleInit.InitializeModTitles(chosenGroup.mods3);

        return chosenGroup;
    }

    void CreateFireMod(PlayerModGroup modGroup, List<int> tierOneIndeces)
    {
        modGroup.mods1 = new List<PlayerEventMod>();
        ModList comboList;

        if(TileTierHandler.I.fireTier > 0)
        {
            // get tier two
            comboList = tierTwoCombos[Random.Range(0, tierTwoCombos.Count)];
        }
        else
        {
            // add tier up
            modGroup.mods1.Add(fireTierUp);

            // pick t1 combo
            int randIndex = tierOneIndeces[Random.Range(0, tierOneIndeces.Count)];
            // Removing the used index keeps the next tier-0 element from drawing the same tier-one
            // combo.
            tierOneIndeces.Remove(randIndex);
            comboList = tierOneCombos[randIndex];
        }

        // Only combo mods are copied; the tier-up mod added above is the shared asset.
        for (int i = 0; i < comboList.mods.Count; i++)
        {
            PlayerEventMod mod = Instantiate(comboList.mods[i]);
            // Instantiate renames the copy with a (Clone) suffix, so the asset's name is restored.
            mod.name = comboList.mods[i].name;

            // Combo assets are shared, so the element and the title are written onto a copy of
            // the asset made for this choice.
            if (mod is CreateHellementsEventMod cHellementMod)
                cHellementMod.selectedElementType = ElementType.Fire;

            modGroup.mods1.Add(mod);
        }
    }

    void CreateLightningMod(PlayerModGroup modGroup, List<int> tierOneIndeces)
    {
        modGroup.mods2 = new List<PlayerEventMod>();
        ModList comboList;

        if (TileTierHandler.I.lightningTier > 0)
        {
            // get tier two
            comboList = tierTwoCombos[Random.Range(0, tierTwoCombos.Count)];
        }
        else
        {
            // add tier up
            modGroup.mods2.Add(lightningTierUp);

            // pick t1 combo
            int randIndex = tierOneIndeces[Random.Range(0, tierOneIndeces.Count)];
            tierOneIndeces.Remove(randIndex);
            comboList = tierOneCombos[randIndex];
        }

        for (int i = 0; i < comboList.mods.Count; i++)
        {
            PlayerEventMod mod = Instantiate(comboList.mods[i]);
            mod.name = comboList.mods[i].name;

            // Binds the copy to lightning, as the fire version does for fire.
            if (mod is CreateHellementsEventMod cHellementMod)
                cHellementMod.selectedElementType = ElementType.Lightning;

            modGroup.mods2.Add(mod);
        }
    }

    void CreateWindMod(PlayerModGroup modGroup, List<int> tierOneIndeces)
    {
        modGroup.mods3 = new List<PlayerEventMod>();
        ModList comboList;

        if (TileTierHandler.I.windTier > 0)
        {
            // get tier two
            comboList = tierTwoCombos[Random.Range(0, tierTwoCombos.Count)];
        }
        else
        {
            // add tier up
            modGroup.mods3.Add(windTierUp);

            // pick t1 combo
            int randIndex = tierOneIndeces[Random.Range(0, tierOneIndeces.Count)];
            tierOneIndeces.Remove(randIndex);
            comboList = tierOneCombos[randIndex];
        }

        for (int i = 0; i < comboList.mods.Count; i++)
        {
            PlayerEventMod mod = Instantiate(comboList.mods[i]);
            mod.name = comboList.mods[i].name;

            // Binds the copy to wind.
            if (mod is CreateHellementsEventMod cHellementMod)
                cHellementMod.selectedElementType = ElementType.Wind;

            modGroup.mods3.Add(mod);
        }
    }

    /// <summary>
    /// Wrapper that lets a list of lists be serialized and edited in the Inspector, which Unity
    /// does not do for nested lists directly.
    /// </summary>
    [System.Serializable]
    public class ModList
    {
        public List<PlayerEventMod> mods;
    }
}
