using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

[CreateAssetMenu(fileName = "New Shrine", menuName = "Challenge Shrines/Petrification Shrine")]
public class PetrificationShrine : ModifierShrine
{
    [SerializeField] private float animationDelay;
    [SerializeField] private VFX shrineImpactVfx;
    [SerializeField] private VFX animationVfx;
    [SerializeField] private VFX impactVfx;

    [SerializeField] private GameObject blessingObj;
    [SerializeField] private GameObject divineBlessingObj;

    [SerializeField] private List<GameObject> petrifiedSpirits;

    private List<GameObject> petrifiedObjs;

    private Vector3 shrineImpactPos;

    private List<HexTile> neighborTiles;

    private PetrificationStatus petrificationStatus;
    /// <summary>
    /// petrificationStatus is the live list and savedStatus the copy handed to the save, and both
    /// must stay the same length and order. AddSpiritToStatus appends to both, and GetShrineStatus
    /// writes into savedStatus by index.
    /// </summary>
    private PetrificationStatus savedStatus;

    public override void HandleInitialization(ChallengeShrine parentMono)
    {

        base.HandleInitialization(parentMono);

        neighborTiles = HexGrid.inst.Neighbours(parentMono.myTile);
        myTileIndex = parentMono.myTile.index;


        //listen for when the wave ends
        EventWaveManager.I.onEventWaveEnd += PetrifyNeighbors;

        //listen for when a building is painted, so we can petrify the tile if it was replaced
        TilePainter.I.onBuildingPainted += MarkPersistent;

        shrineImpactPos = parentMono.transform.position + new Vector3(0, .75f, 0);

        petrificationStatus = new PetrificationStatus();
        savedStatus = new PetrificationStatus();

        petrifiedObjs = new List<GameObject>();
    }

    public override void LoadSavedState()
    {
        base.LoadSavedState();

        // The old models are removed before rebuilding so a reload does not stack duplicates.
        ClearPetrifiedObjs();

        HexTile baseTile = HexGrid.inst.TileAt(myTileIndex);

        neighborTiles = HexGrid.inst.Neighbours(baseTile);

        LoadPetrifStatus();

        SetSavedModels();
    }


    private void LoadPetrifStatus()
    {
        // Copies each entry field by field, so later changes to the live list do not alter the
        // loaded save object.
        savedStatus = LoadShrineStatus() as PetrificationStatus;

        petrificationStatus.spiritData.Clear();

        for (int i = 0; i < savedStatus.spiritData.Count; i++)
        {
            petrificationStatus.spiritData.Add(new PetrifiedSpiritData());

            petrificationStatus.spiritData[i].tileIndex = new CubeIndex(savedStatus.spiritData[i].tileIndex.x, savedStatus.spiritData[i].tileIndex.y, savedStatus.spiritData[i].tileIndex.z);
            petrificationStatus.spiritData[i].spiritIndex = savedStatus.spiritData[i].spiritIndex;
            petrificationStatus.spiritData[i].blessingType = savedStatus.spiritData[i].blessingType;
            petrificationStatus.spiritData[i].rotation = savedStatus.spiritData[i].rotation;

        }

    }

    public override void HandleGameRestart()
    {
        base.HandleGameRestart();

        // Fresh lists on restart drop every petrified entry from both the live and the saved
        // state.
        petrificationStatus = new PetrificationStatus();
        savedStatus = new PetrificationStatus();

        ClearPetrifiedObjs();

        HexTile baseTile = HexGrid.inst.TileAt(myTileIndex);

        neighborTiles = HexGrid.inst.Neighbours(baseTile);
    }

    public override ShrineStatus GetShrineStatus()
    {
        // Only overwrites existing savedStatus entries and never adds, so it depends on both lists
        // already having the same count.
        for(int i = 0; i < petrificationStatus.spiritData.Count; i++)
        {
            //this is needed because we dont want to modify the nuances between saved status and current status

            savedStatus.spiritData[i].tileIndex = new CubeIndex(petrificationStatus.spiritData[i].tileIndex.x, petrificationStatus.spiritData[i].tileIndex.y, petrificationStatus.spiritData[i].tileIndex.z);
            savedStatus.spiritData[i].spiritIndex = petrificationStatus.spiritData[i].spiritIndex;
            savedStatus.spiritData[i].blessingType = petrificationStatus.spiritData[i].blessingType;
            savedStatus.spiritData[i].rotation = petrificationStatus.spiritData[i].rotation;

        }

        return savedStatus;
    }


    private void PetrifyNeighbors()
    {
        shrineImpactVfx.Play(shrineImpactPos,0);

        for (int i = 0; i < neighborTiles.Count;i++)
        {
            PetrifySpirit(neighborTiles[i]);
        }
    }

    /// <summary>
    /// handles petrifying the targetted spirit
    /// </summary>
    private void PetrifySpirit(HexTile tile)
    {
        BuildingTile spirit = tile.buildingTile;

        // Empty tiles and clone spirits are skipped.
        if (spirit == null) return;
        if (SpiritIsAClone(tile)) return;

        //play petrify vfx on that tile
        animationVfx.Play(spirit.transform.position, 0);

        WaveManager.I.StartCoroutine(DelayedPetrification(spirit));

    }

    /// <summary>
    /// Will create the petrified version of the targeted spirit
    /// </summary>
    /// <returns>Returns the rotation value so we can save it</returns>
    private float CreateModel(BuildingTile spirit)
    {
        Quaternion rot;

        TowerRotator rotator = spirit.GetComponentInChildren<TowerRotator>();

        Transform rotatedObj;

        if (rotator != null)
        {
            rotatedObj = rotator.rotatedObj.transform;
        }
        else
        {
            // Fallback for spirits without a TowerRotator; it depends on child objects with
            // exactly these names.
            rotatedObj = spirit.transform.Find("Tile Features <1>").Find("Rotated Obj");
        }

        rot = rotatedObj.rotation;

        // spiritID counts from 1 while the model list counts from 0, so ID 3 uses
        // petrifiedSpirits[2]; the same minus one is saved as spiritIndex.
        GameObject inst = Instantiate(petrifiedSpirits[spirit.spiritID - 1]);
        inst.transform.position = spirit.myTile.transform.position;
        inst.transform.rotation = rot;

        petrifiedObjs.Add(inst);

        // Only the yaw is returned, and loading rebuilds the rotation with Euler(0, yaw, 0).
        return rot.eulerAngles.y;
    }

    /// <summary>
    /// Loads the saved model with a provided rotation
    /// </summary>
    private void CreateModel(int modelIndex, Vector3 pos, float rotation)
    {
        GameObject inst = Instantiate(petrifiedSpirits[modelIndex]);
        inst.transform.position = pos;
        inst.transform.rotation = Quaternion.Euler(0, rotation, 0);

        petrifiedObjs.Add(inst);
    }

    /// <summary>
    /// Handles the creation of a blessing object on the tile of the newly created petrified spirit
    /// </summary>
    /// <returns>Returns the blessing type (1 for divine, 0 otherwise) so we can save it</returns>
    private int CreateBlessingObj(HexTile tile)
    {
        int value;
        GameObject obj;

        if (tile.blessingIsDivine)
        {
            obj = Instantiate(divineBlessingObj);
            value = 1;
        }
        else
        {
            obj = Instantiate(blessingObj);
            value = 0;
        }

        obj.transform.position = tile.transform.position;
        petrifiedObjs.Add(obj);
        return value;
    }

    private void CreateBlessingObj(HexTile tile, int type)
    {
        GameObject obj;

        if (type == 1)
        {
            obj = Instantiate(divineBlessingObj);
        }
        else
        {
            obj = Instantiate(blessingObj);
        }

        obj.transform.position = tile.transform.position;
        petrifiedObjs.Add(obj);
    }
    /// <summary>
    /// This petrifies the desired spirit while delaying
    /// </summary>
    private IEnumerator DelayedPetrification(BuildingTile spirit)
    {
        MasterAudio.PlaySoundAndForget("Sloth Petrify");
        // The wait gives the petrify animation time to play before the model appears and the tower
        // is removed.
        yield return new WaitForSeconds(animationDelay);

        // The tile is read after the delay, from the spirit's current tile.
        HexTile tile = spirit.myTile;

        float lookDir = CreateModel(spirit);
        int blessingType = CreateBlessingObj(tile);


        //play the large impact over the spirit
        impactVfx.Play(tile.transform.position + impactOffset, 0);

        //save the status so that we can clear stuff accordingly
        AddSpiritToStatus(spirit,lookDir, blessingType);


        // The model and blessing are created and the status recorded before the tower is removed
        // and the tile turned to air, because both use the spirit's data and the tile's blessing.
        TowerSeller.I.RemoveTower(tile);
        TerrainBuilder.I.SetTile(tile, TerrainBuilder.BuildAction.SetAirSpace);

        // Saves straight away so the petrified state survives a reload.
        CheckpointLoader.I.levelLoader.progressSaver.SaveProgress();
        //we need to delay the damage part so that the creation of the model isnt interupted
    }

    /// <summary>
    /// If an enemy replaces a tile you should mark that tile as persistent
    /// </summary>
    private void MarkPersistent()
    {
        BuildingTile tile;
        for (int i = 0; i < neighborTiles.Count; i++)
        {
            tile = neighborTiles[i].buildingTile;

            //no tile to consider means we dont need to consider it
            if (tile == null) continue;

            tile.willPersist = true;

            // Once the wave has started, the building is also made unsellable right away.
            if (WaveManager.I.waveHasStarted)
            {
                tile.SetUnsellableImmediate();
            }
        }
    }

    private void AddSpiritToStatus(BuildingTile spirit, float lookDir, int blessingType)
    {
        // Two separate objects, one per list, so changing one status never changes the other.
        PetrifiedSpiritData savedData = new PetrifiedSpiritData();
        PetrifiedSpiritData currentData = new PetrifiedSpiritData();
        savedData.tileIndex = spirit.myTile.index;
        savedData.spiritIndex = spirit.spiritID - 1;
        savedData.rotation = lookDir;
        savedData.blessingType = blessingType;

        currentData.tileIndex = spirit.myTile.index;
        currentData.spiritIndex = spirit.spiritID - 1;
        currentData.rotation = lookDir;
        currentData.blessingType = blessingType;


        petrificationStatus.spiritData.Add(savedData);
        savedStatus.spiritData.Add(currentData);
    }

    private void SetSavedModels()
    {
        List<PetrifiedSpiritData> petrifiedSpirits = petrificationStatus.spiritData;

        HexTile tile;

        for (int i = 0; i < petrifiedSpirits.Count; i++)
        {

            tile = HexGrid.inst.TileAt(petrifiedSpirits[i].tileIndex);
            CreateModel(petrifiedSpirits[i].spiritIndex, tile.transform.position, petrifiedSpirits[i].rotation);
            CreateBlessingObj(tile, petrifiedSpirits[i].blessingType);
        }
    }

    private void ClearPetrifiedObjs()
    {
        for(int i = 0; i < petrifiedObjs.Count; i++)
        {
            Destroy(petrifiedObjs[i]);
        }
        petrifiedObjs.Clear();
    }


    private void OnDestroy()
    {
        EventWaveManager.I.onEventWaveEnd -= PetrifyNeighbors;
        TilePainter.I.onBuildingPainted -= MarkPersistent;
    }

    private Vector3 impactOffset = new Vector3(0, 4, 0);


}
