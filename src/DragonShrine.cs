/*
 * Runs a challenge shrine that puts a soul egg on each usable neighbouring hex tile, meaning one
 * that is not a spawn point, air space, inactive or base. At each pre-end-wave event, every egg on
 * a blessed, empty tile gains a soul, and the first egg to reach exactly dragonSpawnAmount paints
 * the dragon spirit building onto its tile. When a building stands on an egg that holds souls, the
 * building consumes them and gets a damage multiplier plus tiered modifiers. Per-tile state lives
 * in prideStatus and is copied to and from savedStatus for saving, and particles mark buildings
 * that consumed an egg. HandleInitialization must run before loading or restarting, because it
 * builds the eggs, the status entries and the particle dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

[CreateAssetMenu(fileName = "New Shrine", menuName = "Challenge Shrines/Dragon Shrine")]
public class DragonShrine : ShrineScriptable
{
    [SerializeField]
    BuildingTile dragonSpirit;
    [SerializeField]
    int dragonSpawnAmount;
    [SerializeField]
    DragonShrineVisualizer visualizerPf;
    //MODIFIER BUSINESS
    [SerializeField]
    float multiPerSoul;
    [SerializeField]
    DamageMultiplier damageMultiplier;
    [SerializeField]
    List<VFX> consumptionVfxList;
    [SerializeField] VFX dragonEntranceVfx;
    [SerializeField] VFX soulIncVfx;
    /// <summary>
    /// Soul-count tiers, which must be in ascending soulCount order because CreateMods stops at the
    /// first tier above the count.
    /// </summary>
    [SerializeField]
    private List<SoulModifierDict> modDict;
    private HexTile myTile;
    /// <summary>
    /// Kept so the tile can be looked up again from HexGrid after a load or restart.
    /// </summary>
    private CubeIndex myTileIndex;
    ChallengeShrine shrine;

    bool dragonHasSpawned = false;

    /// <summary>
    /// One egg per usable neighbour, in the same order as the entries HandleEggSetup appends to
    /// prideStatus.tileData.
    /// </summary>
    List<DragonShrineEgg> eggs;

    /// <summary>
    /// prideStatus is the live per-tile state; savedStatus is a second object with matching entries
    /// that GetShrineStatus fills and returns.
    /// </summary>
    PrideStatus prideStatus;
    PrideStatus savedStatus;

    public GameObject modVfxObj;//the particle vfx attached to the shrine
    public string buffSoundName;
    public VFX applicationVfx;
    /// <summary>
    /// Maps each usable neighbour tile to the particle system placed on it.
    /// </summary>
    private Dictionary<HexTile, ParticleSystem> hextilePsDict;
  

    public override void HandleInitialization(ChallengeShrine parentMono)
    {
        prideStatus = new PrideStatus();
        savedStatus = new PrideStatus();
        shrine = parentMono;
        myTile = shrine.myTile;
        myTileIndex = myTile.index;

        // Both status objects must exist before egg setup, which appends one entry per egg to
        // each; the visuals are refreshed right away so each egg starts shown or hidden according
        // to its tile.
        HandleEggSetup();
        UpdateEggs();

        ModifyBlessingCosts();
        dragonHasSpawned = false;

        // Souls grow at the pre-end-wave event, while painting, blessing, unblessing or selling
        // can put a building on an egg tile or take it off, so each of these triggers a
        // consumption check.
        WaveManager.I.onPreEndWave += AddSouls;
        TilePainter.I.onBuildingPainted += CheckForConsumption;

        TileBlesser.I.onBless += CheckForConsumption;
        TileBlesser.I.onUnbless += CheckForConsumption;

        TowerSeller.I.onSellTower += CheckForConsumption;

        // The particle dictionary must exist before the VFX handlers below can run.
        SetupVfx(parentMono);

        TilePainter.I.onBuildingPainted += CheckVfxStatus;
        TilePainter.I.onPaint += PlayEffect;
        TowerSeller.I.onSellTower += CheckVfxStatus;
    }
    public override void LoadSavedState()
    {
        // Pride status is loaded first, because the dragon flag, the egg counts and the spirit
        // bonuses below are all read from it.
        LoadPrideStatus();
        myTile = HexGrid.inst.TileAt(myTileIndex);
        dragonHasSpawned = prideStatus.dragonHasSpawned;

        LoadEggData();
        // Modifiers from earlier consumptions are applied again from soulsConsumed, so buildings
        // on consumed eggs get their bonuses back after a load.
        LoadSpiritBonuses();

        ModifyBlessingCosts();

        RecalibrateVfxDict();
    }

    private void LoadPrideStatus()
    {
        savedStatus = LoadShrineStatus() as PrideStatus;

        prideStatus.dragonHasSpawned = savedStatus.dragonHasSpawned;

        // Copies entry by entry into the list HandleEggSetup already filled, so the saved list
        // must not be longer than the current one; each CubeIndex is rebuilt from its coordinates.
        for (int i = 0; i < savedStatus.tileData.Count; i++)
        {
            prideStatus.tileData[i].tileIndex = new CubeIndex(savedStatus.tileData[i].tileIndex.x, savedStatus.tileData[i].tileIndex.y, savedStatus.tileData[i].tileIndex.z);
            prideStatus.tileData[i].eggIsConsumed = savedStatus.tileData[i].eggIsConsumed;
            prideStatus.tileData[i].soulsConsumed = savedStatus.tileData[i].soulsConsumed;
            prideStatus.tileData[i].soulsStored = savedStatus.tileData[i].soulsStored;
        }
    }

    //run when the subject has been initialized more than once
    public override void HandleGameRestart()
    {
        // Tile references are fetched again from the grid by index, and every per-tile count and
        // flag is zeroed before the eggs and particles are rebuilt.
        myTile = HexGrid.inst.TileAt(myTileIndex);
        dragonHasSpawned = false;
        prideStatus.dragonHasSpawned = false;
        for (int i = 0; i < prideStatus.tileData.Count; i++)
        {
            prideStatus.tileData[i].eggIsConsumed = false;
            prideStatus.tileData[i].soulsConsumed = 0;
            prideStatus.tileData[i].soulsStored = 0;
        }

        ModifyBlessingCosts();
        ResetEggs();
        RecalibrateVfxDict();
 
    }
    /// <summary>
    /// Fills the reused savedStatus object from prideStatus and returns it, so each call returns
    /// the same instance.
    /// </summary>
    public override ShrineStatus GetShrineStatus()
    {
        savedStatus.dragonHasSpawned = prideStatus.dragonHasSpawned;
        for(int i = 0; i < prideStatus.tileData.Count; i++)
        {
            savedStatus.tileData[i].tileIndex = new CubeIndex(prideStatus.tileData[i].tileIndex.x, prideStatus.tileData[i].tileIndex.y, prideStatus.tileData[i].tileIndex.z);
            savedStatus.tileData[i].eggIsConsumed = prideStatus.tileData[i].eggIsConsumed;
            savedStatus.tileData[i].soulsConsumed = prideStatus.tileData[i].soulsConsumed;
            savedStatus.tileData[i].soulsStored = prideStatus.tileData[i].soulsStored;
        }

        return savedStatus;
    }
    private void ResetEggs()
    {
        // Each egg re-resolves its tile from its stored index before its count is cleared.
        for(int i = 0; i < eggs.Count; i++)
        {
            var egg = eggs[i];
            egg.myTile = HexGrid.inst.TileAt(egg.tileIndex);
            egg.SetSoulCount(0);
        }

        UpdateEggs();
    }

    /// <summary>
    /// Skipped while the map is loading. An egg with no souls on an empty tile has its consumed
    /// flag cleared, so that tile's particle stops once the building is gone. An egg with souls and
    /// a building on its tile is consumed by that building.
    /// </summary>
    private void CheckForConsumption()
    {
        if(SpawnManager.I.mapLoader.isLoading)
        {
            return;
        }
        for (int i = 0; i < eggs.Count; i++)
        {
            if (eggs[i].dSoulCount < 1)
            {
                if (eggs[i].myTile.buildingTile == null)
                {
                        prideStatus.TileAt(eggs[i].myTile.index).eggIsConsumed = false;
                }
                continue;
            }
            if (eggs[i].myTile.buildingTile == null)
            {
                continue;
            }
            HandleEggConsumption(eggs[i], eggs[i].myTile.buildingTile);
        }

        UpdateEggs();
    }
    /// <summary>
    /// Applies every modifier from CreateMods to the building, plays an effect sized to the soul
    /// count, empties the egg and records on the tile how many souls were consumed;
    /// LoadSpiritBonuses uses that record to rebuild the bonus.
    /// </summary>
    private void HandleEggConsumption(DragonShrineEgg egg, BuildingTile spirit)
    {
        var soulSum = egg.dSoulCount;
        if (soulSum == 0)
        {
            return;
        }

        var allMods = CreateMods(soulSum);

        for (int i = 0; i < allMods.Count; i++)
        {
            spirit.upgradeHandler.ApplyModifier(allMods[i]);
        }

        PlayConsumptionVfx(soulSum, spirit.myTile.transform);

        egg.SetSoulCount(0);
        PrideTileData tileData = prideStatus.TileAt(spirit.myTile.index);
        tileData.eggIsConsumed = true;
        tileData.soulsConsumed = soulSum;
        tileData.soulsStored = 0;
        MasterAudio.PlaySoundAndForget("Pride Egg Consume");
    }
    /// <summary>
    /// Returns a new damage multiplier of multiPerSoul times soulCt, followed by the modifiers of
    /// every tier whose soulCount is at most soulCt. With tiers at 5 and 10 and soulCt 7, the list
    /// holds the multiplier and the first tier's modifiers only. Tier modifiers are added as the
    /// configured instances, while the multiplier is a new copy.
    /// </summary>
    private List<Modifier> CreateMods(int soulCt)
    {
        List<Modifier> ret = new List<Modifier>();

        DamageMultiplier dMod = Instantiate(damageMultiplier);
        dMod.damageMultiplier = multiPerSoul * soulCt;
        ret.Add(dMod);


        for(int i = 0; i < modDict.Count; i++)
        {
            if(soulCt < modDict[i].soulCount)
            {
                break;
            }
            for(int k = 0; k < modDict[i].modifiers.Count; k++)
            {
                ret.Add(modDict[i].modifiers[k]);
            }
        }
        return ret;
    }
    [System.Serializable]
    public class SoulModifierDict
    {
        public int soulCount;
        public List<Modifier> modifiers;
    }
    /// <summary>
    /// Picks an effect by soul count: 1 to 4 uses index 0, 5 to 9 index 1, 10 to 14 index 2, and 15
    /// or more index 3, so the list needs four entries once counts reach 15. A count of 12 passes
    /// the first two checks and plays index 2.
    /// </summary>
    private void PlayConsumptionVfx(int ct, Transform vfxTransform)
    {
        if(ct == 0)
        {
            return;
        }
        int k = 0;
        if(ct >= 5) { k++;}
        if (ct >= 10) { k++; }
        if (ct >= 15) { k++; }

        consumptionVfxList[k].Play(vfxTransform.position);
    }
   


    private void AddSouls()
    {
        for (int i = 0; i < eggs.Count; i++)
        {
            eggs[i].AttemptSoulAdd();

            // The check uses equality, so once the dragon has spawned, an egg reaching the amount
            // keeps its souls and grows past it. The stored count is written after a possible
            // spawn, so it is 0 for the egg that produced the dragon.
            if (eggs[i].dSoulCount == dragonSpawnAmount)
            {
                HandleDragonSpawn(eggs[i]);
            }
            prideStatus.TileAt(eggs[i].tileIndex).soulsStored = eggs[i].dSoulCount;
        }

        UpdateEggs();
    }
    /// <summary>
    /// Only the first egg to reach the amount spawns a dragon for the whole shrine. The count is
    /// zeroed before painting, so the new building finds no souls in the egg.
    /// </summary>
    private void HandleDragonSpawn(DragonShrineEgg egg)
    {
        if(dragonHasSpawned)
        {
            return;
        }
        egg.SetSoulCount(0);
        TilePainter.I.PaintBuilding(egg.myTile, dragonSpirit);
        dragonEntranceVfx.Play(egg.myTile.transform.position);
        dragonHasSpawned = true;

        prideStatus.dragonHasSpawned = true;
        
    }
    /// <summary>
    /// Only the tile index is set on the pride entry; the matching savedStatus entry stays blank
    /// until GetShrineStatus fills it. Each egg's visualizer is created as a child of the shrine
    /// object.
    /// </summary>
    private void HandleEggSetup()
    {
        List<HexTile> neighbours = HexGrid.inst.Neighbours(myTile);
        List<DragonShrineEgg> _eggs = new List<DragonShrineEgg>();

        for (int i = 0; i < neighbours.Count; i++)
        {
            var tile = neighbours[i];
            if(tile.terrainData.isSpawnPoint || tile.terrainData.isAirSpace || tile.isInactive || tile.terrainData.isBase)
            {
                continue;
            }

            DragonShrineVisualizer visualizer = Instantiate(visualizerPf.gameObject, shrine.transform).GetComponent<DragonShrineVisualizer>();
            DragonShrineEgg thisEgg = new DragonShrineEgg(tile.index, visualizer, soulIncVfx);

            _eggs.Add(thisEgg);

            PrideTileData tileData = new PrideTileData();
            PrideTileData statusTileData = new PrideTileData();

            tileData.tileIndex = neighbours[i].index;
            prideStatus.tileData.Add(tileData);

            savedStatus.tileData.Add(statusTileData);
        }
        eggs = _eggs;

    }
    private void UpdateEggs()
    {    
        for (int i = 0; i < eggs.Count; i++)
        {
            eggs[i].myVisualizer.UpdateVisuals();
        }
    }
    
    /// <summary>
    /// An egg is shown only while its tile is blessed and has no building, the same condition under
    /// which AttemptSoulAdd adds souls.
    /// </summary>
    public static bool TileIsValid(HexTile tile)
    {
        if(!tile.isBlessed || tile.buildingTile != null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Restores each egg's stored souls from prideStatus by tile index and fetches its tile again
    /// before the visuals refresh.
    /// </summary>
    private void LoadEggData()
    {
        for (int i = 0; i < eggs.Count; i++)
        {
            int soulCt = prideStatus.TileAt(eggs[i].tileIndex).soulsStored;
            eggs[i].SetSoulCount(soulCt);
            eggs[i].SetTile();
        }
        UpdateEggs();
    }
    private void LoadSpiritBonuses()
    {
        List<PrideTileData> spiritData = prideStatus.tileData;
        for(int i = 0; i < spiritData.Count; i++)
        {

            if(!spiritData[i].eggIsConsumed)
            {
                continue;
            }

            var allMods = CreateMods(spiritData[i].soulsConsumed);

            // Expects a building on every tile whose egg is marked consumed.
            BuildingTile spirit = HexGrid.inst.TileAt(spiritData[i].tileIndex).buildingTile;

            for (int j = 0; j < allMods.Count; j++)
            {
                spirit.upgradeHandler.ApplyModifier(allMods[j]);
            }        
        }
    }

    
    /// <summary>
    /// Each call adds one to the blessing cost modifier of every neighbour tile, including tiles
    /// without an egg.
    /// </summary>
    private void ModifyBlessingCosts()
    {
        List<HexTile> surTiles = HexGrid.inst.Neighbours(myTile);
        for(int i = 0; i < surTiles.Count; i++)
        {
            surTiles[i].blessingCostModifier++;
        }
    }

    /// <summary>
    /// Uses the same tile filter as HandleEggSetup, so the dictionary keys match the egg tiles;
    /// each particle object sits 0.1 above its tile as a child of the shrine.
    /// </summary>
    private void SetupVfx(ChallengeShrine parentShrine)
    {
        Dictionary<HexTile, ParticleSystem> _hexTiles = new Dictionary<HexTile, ParticleSystem>(); ;
        List<HexTile> surroundingTiles = HexGrid.inst.Neighbours(parentShrine.myTile);
        for (int i = 0; i < surroundingTiles.Count; i++)
        {
            if (surroundingTiles[i].terrainData.isAirSpace || surroundingTiles[i].isInactive || surroundingTiles[i].terrainData.isBase || surroundingTiles[i].terrainData.isSpawnPoint)
            {
                continue;
            }
            GameObject vfxObj = Instantiate(modVfxObj, parentShrine.transform);
            vfxObj.transform.position = surroundingTiles[i].transform.position + new Vector3(0, 0.1f, 0);
            ParticleSystem ps = vfxObj.GetComponent<ParticleSystem>();

            _hexTiles.Add(surroundingTiles[i], ps);
        }
        hextilePsDict = _hexTiles;
    }
    /// <summary>
    /// Destroys the current particle objects, rebuilds them around the shrine held by
    /// ChallengeManager, then sets each one playing or stopped.
    /// </summary>
    private void RecalibrateVfxDict()
    {
        foreach (var x in hextilePsDict)
        {
            Destroy(x.Value.gameObject);
        }
        hextilePsDict.Clear();
        SetupVfx(ChallengeManager.I.shrine);
        CheckVfxStatus();
    }
    /// <summary>
    /// A particle plays only where a building stands and that tile's egg was consumed.
    /// </summary>
    private void CheckVfxStatus()
    {

        foreach (var x in hextilePsDict)
        {
            if (x.Key.buildingTile != null && prideStatus.TileAt(x.Key.index).eggIsConsumed)
            {
                x.Value.Play();
                continue;
            }
            x.Value.Stop();
        }
    }
    /// <summary>
    /// Runs for any painted tile, but only usable neighbours in the dictionary get the buff sound
    /// and the effect 1.5 units above the tile.
    /// </summary>
    private void PlayEffect(HexTile tile)
    {
        if (!hextilePsDict.ContainsKey(tile))
        {
            return;
        }
        if (!string.IsNullOrEmpty(buffSoundName))
        {
            MasterAudio.PlaySoundAndForget(buffSoundName);
        }

        if (applicationVfx != null)
        {
            applicationVfx.Play(tile.transform.position + new Vector3(0, 1.5f, 0));
        }
    }

    /// <summary>
    /// Removes the handlers for soul growth and consumption checks.
    /// </summary>
    private void OnDestroy()
    {
        WaveManager.I.onPreEndWave -= AddSouls;
        TilePainter.I.onBuildingPainted -= CheckForConsumption;

        TileBlesser.I.onBless -= CheckForConsumption;
        TileBlesser.I.onUnbless -= CheckForConsumption;

        TowerSeller.I.onSellTower -= CheckForConsumption;
    }


    /// <summary>
    /// Debug helpers that log each tile's building and its consumed and stored soul counts, read
    /// from prideStatus, a freshly loaded status and savedStatus in turn.
    /// </summary>
    private void LogSpiritData()
    {
        List<PrideTileData> spiritData = prideStatus.tileData;
        for (int i = 0; i < spiritData.Count; i++)
        {
            Debug.Log($"{i} - {HexGrid.inst.TileAt(spiritData[i].tileIndex).buildingTile} / Is Consumed: {spiritData[i].eggIsConsumed} / souls consumed: {spiritData[i].soulsConsumed} / soulsStored: {spiritData[i].soulsStored}");
        }
    }
    void LogSavedData()
    {
        List<PrideTileData> spiritData = (LoadShrineStatus() as PrideStatus).tileData;
        for (int i = 0; i < spiritData.Count; i++)
        {
            Debug.Log($"{i} - {HexGrid.inst.TileAt(spiritData[i].tileIndex).buildingTile} / Is Consumed: {spiritData[i].eggIsConsumed} / souls consumed: {spiritData[i].soulsConsumed} / soulsStored: {spiritData[i].soulsStored}");
        }
    }
    void LogSavedStatusData()
    {
        List<PrideTileData> spiritData = savedStatus.tileData;
        for (int i = 0; i < spiritData.Count; i++)
        {
            Debug.Log($"{i} - {HexGrid.inst.TileAt(spiritData[i].tileIndex).buildingTile} / Is Consumed: {spiritData[i].eggIsConsumed} / souls consumed: {spiritData[i].soulsConsumed} / soulsStored: {spiritData[i].soulsStored}");
        }
    }
}

/// <summary>
/// Holds one neighbour tile's soul count and its visualizer; the tile is kept both as a reference
/// and as an index so it can be looked up again after the grid changes.
/// </summary>
public class DragonShrineEgg
{
    public HexTile myTile;
    public CubeIndex tileIndex;
    public int dSoulCount;
    public DragonShrineVisualizer myVisualizer;
    VFX soulVfx;
    /// <summary>
    /// The tile must be resolved before the visualizer is moved onto it; the back-reference lets
    /// UpdateVisuals read this egg's count and tile.
    /// </summary>
    public DragonShrineEgg(CubeIndex index, DragonShrineVisualizer visualizer, VFX _soulVfx)
    {
        tileIndex = index;
        SetTile();
        myVisualizer = visualizer;
        dSoulCount = 0;
        visualizer.myEggScript = this;
        visualizer.transform.position = myTile.transform.position;
        soulVfx = _soulVfx;
    }
    /// <summary>
    /// Adds a soul and plays the soul effect only on a blessed tile with no building.
    /// </summary>
    public void AttemptSoulAdd()
    {
        if(!myTile.isBlessed || myTile.buildingTile != null)
        {
            return;
        }
        dSoulCount++;
        soulVfx.Play(myTile.transform.position);
    }
    public void SetSoulCount(int ct)
    {
        dSoulCount = ct;
    }
    public void SetTile()
    {
        myTile = HexGrid.inst.TileAt(tileIndex);
    }
    

}
