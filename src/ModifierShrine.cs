/*
 * Base challenge shrine that spawns a SupportGroup under the shrine, feeds it every
 * SupportModifier in suppMods, and can show a particle effect over each eligible neighbouring
 * tile. Each effect plays only while a building stands on its tile, and effects are refreshed when
 * buildings are painted or sold. Painting a tile in range also plays an optional sound and
 * application VFX. The shrine's tile is kept as a cube index, so after a load or restart the
 * support group and effects are rebound to the tile HexGrid returns for it. Subclasses extend
 * these hooks and reuse SpiritIsAClone.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
[CreateAssetMenu(fileName = "New Shrine", menuName = "Challenge Shrines/Modifier Shrine")]
public class ModifierShrine : ShrineScriptable
{
    public List<SupportModifier> suppMods; //since these can be anything, we create an modifier backbone

    public GameObject supportModules;

    public GameObject modVfxObj;

    public string buffSoundName;

    public VFX applicationVfx;

    /// <summary>
    /// Stays null when modVfxObj is unset; the event handlers that read it are then never
    /// subscribed.
    /// </summary>
    private Dictionary<HexTile, ParticleSystem> hextilePsDict;

    /// <summary> 
    /// Since we have the support group set to always supports, we need to store it here so we can call it easily when we need to load saved states in the middle of it
    /// </summary>
    private SupportGroup mySuppGroup;

    /// <summary>
    /// Stored as an index rather than a HexTile, so LoadSavedState and HandleGameRestart can look
    /// the tile up again.
    /// </summary>
    protected CubeIndex myTileIndex;

    public override void HandleInitialization(ChallengeShrine parentMono)
    {
        mySuppGroup = Instantiate(supportModules, parentMono.transform).GetComponent<SupportGroup>();
        myTileIndex = parentMono.myTile.index;


        mySuppGroup.myTile = parentMono.myTile;

        AddMods(mySuppGroup);

        // Without an effect prefab, the shrine skips both the effect setup and the event
        // subscriptions below.
        if (modVfxObj == null) return;

        SetupVfx(parentMono);

        //subscribe to on building painted event, so we can refresh everytime
        TilePainter.I.onBuildingPainted += CheckVfxStatus;
        TilePainter.I.onPaint += PlayEffect;

        TowerSeller.I.onSellTower += CheckVfxStatus;

    }

    public override void LoadSavedState()
    {
        mySuppGroup.myTile = HexGrid.inst.TileAt(myTileIndex);
        // Range is recomputed only after the tile is rebound, and the effects are rebuilt after
        // that.
        mySuppGroup.SetTilesInRange();
        RecalibrateVfxDict();
    }

    public override void HandleGameRestart()
    {
        mySuppGroup.myTile = HexGrid.inst.TileAt(myTileIndex);
        mySuppGroup.SetTilesInRange();
        RecalibrateVfxDict();
    }

    /// <summary>
    /// Returns null because this shrine keeps no saved state of its own.
    /// </summary>
    public override ShrineStatus GetShrineStatus()
    {
        return null;
    }

    private void SetupVfx(ChallengeShrine parentShrine)
    {
        Dictionary<HexTile, ParticleSystem> psDict = new Dictionary<HexTile, ParticleSystem>();

        // Only immediate neighbours are considered. Of those, only active tiles that are not air
        // space, a base or a spawn point get an effect, raised 1 unit above the tile.
        List<HexTile> tilesInRange = HexGrid.inst.Neighbours(parentShrine.myTile);
        for (int i = 0; i < tilesInRange.Count; i++)
        {
            if (!tilesInRange[i].terrainData.isAirSpace && !tilesInRange[i].isInactive && !tilesInRange[i].terrainData.isBase && !tilesInRange[i].terrainData.isSpawnPoint)
            {
                GameObject psInst = Instantiate(modVfxObj, parentShrine.transform);
                psInst.transform.position = tilesInRange[i].transform.position + new Vector3(0, 1f, 0);

                ParticleSystem ps = psInst.GetComponent<ParticleSystem>();

                psDict.Add(tilesInRange[i], ps);

            }
        }
        
        hextilePsDict = psDict;
    }

    private void RecalibrateVfxDict()
    {
        //shrines without vfx never set up the dictionary
        if (hextilePsDict == null) return;

        foreach (KeyValuePair<HexTile,ParticleSystem> pair in hextilePsDict)
        {
            Destroy(pair.Value.gameObject);
        }

        hextilePsDict.Clear();

        // Rebuilds around ChallengeManager's current shrine, not the parentMono given at
        // initialization, then syncs play state straight away.
        SetupVfx(ChallengeManager.I.shrine);

        CheckVfxStatus();
    }

    /// <summary>
    /// Plays an effect exactly when its tile holds a building and stops it otherwise.
    /// </summary>
    private void CheckVfxStatus()
    {
        foreach (KeyValuePair<HexTile,ParticleSystem> pair in hextilePsDict)
        {
            if (pair.Key.buildingTile == null)
            {
                pair.Value.Stop();
            }
            else
            {
                pair.Value.Play();
            }
        }

    }


    private void PlayEffect(HexTile tile)
    {
        // Only tiles that have an effect react; the sound and the VFX are each optional.
        if (!hextilePsDict.ContainsKey(tile)) return;
        if (!string.IsNullOrEmpty(buffSoundName)) MasterAudio.PlaySoundAndForget(buffSoundName);
        if (applicationVfx != null)
        {
            applicationVfx.Play(tile.transform.position + new Vector3(0, 1.5f, 0), 0);
        }
    }



    private void AddMods(SupportGroup suppGroup)
    {
        for (int i = 0;i < suppMods.Count; i++)
        {
            suppGroup.AddModifier(suppMods[i]);
        }
    }



    /// <summary>
    /// True when the tile appears among its building's clone handler clones, matched by tile. The
    /// tile must hold a building, so callers check buildingTile first.
    /// </summary>
    protected bool SpiritIsAClone(HexTile tile)
    {
        SpiritCloneHandler cloneHandler = tile.buildingTile.upgradeHandler.cloneHandler;

        if (cloneHandler == null) return false;

        for (int i = 0; i < cloneHandler.clones.Count;i++)
        {
            if (cloneHandler.clones[i].myTile == tile)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unsubscribes all three handlers; removing a handler that was never added, as for shrines
    /// without VFX, has no effect.
    /// </summary>
    private void OnDestroy()
    {
        TilePainter.I.onBuildingPainted -= CheckVfxStatus;
        TowerSeller.I.onSellTower -= CheckVfxStatus;
        TilePainter.I.onPaint -= PlayEffect;
    }

}
