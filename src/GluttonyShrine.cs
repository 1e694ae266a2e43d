/*
 * Runs a challenge shrine that, at each pre-end-wave event while the selected level's waveNumber
 * is 0, charges souls based on the resale value of the buildings on neighbouring tiles. If
 * removing that charge from the soul resource fails, the cheapest neighbours are removed until
 * their resale sum exceeds it. Then the most valuable remaining neighbour gets a damage multiplier
 * that grows with the charge. Each neighbour tile's total multiplier is summed in gluttonyStatus
 * so it can be applied again after loading. The neighbour list is rebuilt and sorted by cost at
 * frame end after painting, selling or resale changes, and particles mark occupied neighbours.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

[CreateAssetMenu(fileName = "New Shrine", menuName = "Challenge Shrines/Gluttony Shrine")]
public class GluttonyShrine : ShrineScriptable
{
    /// <summary>
    /// Buildings on neighbouring tiles, in ascending resale order after each rebuild; the list is
    /// empty between the clear and the delayed rebuild.
    /// </summary>
    public List<BuildingTile> adjacentSpirits = new List<BuildingTile>();
    public List<HexTile> adjacentTiles = new List<HexTile>();
    [SerializeField]
    float consumptionPercentage;
    [SerializeField]
    float multiPerHundred;
    [SerializeField]
    DamageMultiplier blankMultiplier;
    [SerializeField] 
    GluttonyVisualizer visualizerPf;
    [SerializeReference]
    VFX powerUpVfx;
    [SerializeReference] 
    VFX sacrificeVfx;

    public GameObject modVfxObj;
    public string buffSoundName;
    public VFX applicationVfx;
    private Dictionary<HexTile, ParticleSystem> hextilePsDict;

    public HexTile myTile;

    private GluttonyVisualizer myVisualizer;

    GluttonyStatus gluttonyStatus;
    private CubeIndex myTileIndex;
    /// <summary>
    /// One entry per neighbour tile holding the total multiplier that tile has received; it is the
    /// list inside gluttonyStatus, so changes made here are what gets saved.
    /// </summary>
    List<GluttonySpiritData> spiritData;

    /// <summary>
    /// Sums each neighbour's resale value times consumptionPercentage, truncated per building:
    /// resale values 150 and 90 at 0.5 give 75 + 45 = 120.
    /// </summary>
    public int SacrificeCost
    {
        get
        {
            int ret = 0;
            for (int i = 0; i < adjacentSpirits.Count; i++)
            {
                ret += (int)(adjacentSpirits[i].GetResaleValue(false) * consumptionPercentage);
            }
            return ret;
        }
    }
    public override void HandleInitialization(ChallengeShrine parentMono)
    {
        gluttonyStatus = new GluttonyStatus();
        myTile = parentMono.myTile;
        myTileIndex = myTile.index;
        // Tile data must exist before the rebuild, which resets entries in it, and the visualizer
        // is created before the delayed rebuild calls into it at frame end.
        SetAdjacentTiles();
        RecalibrateAdjacentSpirits();
        myVisualizer = Instantiate(visualizerPf.gameObject, parentMono.transform).GetComponent<GluttonyVisualizer>();
        myVisualizer.InitializeVisualizer(this);
        SetupVfx(parentMono);

        WaveManager.I.onPreEndWave += AttemptSoulConsumption;
        TilePainter.I.onBuildingPainted += RecalibrateAdjacentSpirits;

        TowerSeller.I.onSellTower += RecalibrateAdjacentSpirits;
        UpgradePanel.I.onResaleRecalculated += RecalibrateAdjacentSpirits;

        TilePainter.I.onBuildingPainted += CheckVfxStatus;
        TilePainter.I.onPaint += PlayEffect;
        TowerSeller.I.onSellTower += CheckVfxStatus;
    }
  


    public override void LoadSavedState()
    {
        // The loaded status replaces the one built at initialization, and spiritData is pointed at
        // its list so later changes get saved. Each stored total is applied to the tile's current
        // building as a single multiplier, and tiles without a building are skipped.
        gluttonyStatus = LoadShrineStatus() as GluttonyStatus;
        myTile = HexGrid.inst.TileAt(myTileIndex);
        adjacentTiles = HexGrid.inst.Neighbours(myTile);
        RecalibrateAdjacentSpirits();
        myVisualizer.InitializeVisualizer(this);

        spiritData = gluttonyStatus.spiritData;

        for (int i = 0; i < spiritData.Count; i++)
        {
            CreateDamageMultiplier(spiritData[i].spiritIndex , spiritData[i].damageMultiplier);
        }

        RecalibrateVfxDict();

    }
  

    /// <summary>
    /// Rebuilds the tiles, neighbour list, visualizer and particles, but leaves gluttonyStatus and
    /// its totals unchanged.
    /// </summary>
    public override void HandleGameRestart()
    {
        myTile = HexGrid.inst.TileAt(myTileIndex);
        adjacentTiles = HexGrid.inst.Neighbours(myTile);
        RecalibrateAdjacentSpirits();
        myVisualizer.InitializeVisualizer(this);
        RecalibrateVfxDict();
    }

    public override ShrineStatus GetShrineStatus()
    {
        return gluttonyStatus;
    }

    

    /// <summary>
    /// The cost is read once, before anything changes. If removing it from the soul resource fails,
    /// neighbours are sacrificed instead, and either way the buff uses the full cost.
    /// </summary>
    private void PerformSoulConsumption()
    {
        int cost =  SacrificeCost;
        if (!ResourceManager.I.souls.Remove(cost))
        {
            PerformSpiritSacrifice(GetSacrificedSpirits(cost));
        }
        HandleDamageGain(cost);
        
    }
    /// <summary>
    /// Each sacrificed tile's stored total is reset to 0 and its building is removed from
    /// adjacentSpirits, so the buff cannot land on it.
    /// </summary>
    private void PerformSpiritSacrifice(List<BuildingTile> spiritsToSac)
    {
        for (int i = 0; i < spiritsToSac.Count; i++)
        {
            SetSpiritData(spiritsToSac[i].myTile.index, 0);
            TowerSeller.I.RemoveTower(spiritsToSac[i].myTile);
            sacrificeVfx.Play(spiritsToSac[i].transform.position);
            adjacentSpirits.Remove(spiritsToSac[i]);

            MasterAudio.PlaySoundAndForget("Gluttony Sac");
        }
    }

    /// <summary>
    /// Takes neighbours in list order, cheapest first after sorting, and stops once their resale
    /// sum is strictly greater than totalCost. With values 40, 60 and 100 and a cost of 100, the
    /// sum of the first two is 100, which is not greater, so all three are chosen.
    /// </summary>
    public List<BuildingTile> GetSacrificedSpirits(int totalCost)
    {
        List<BuildingTile> _spiritsToSacrifice = new List<BuildingTile>();
        int spiritCostSum = 0;
        for (int i = 0; i < adjacentSpirits.Count; i++)
        {
            spiritCostSum += adjacentSpirits[i].GetResaleValue(false);
            _spiritsToSacrifice.Add(adjacentSpirits[i]);
            if (spiritCostSum > totalCost)
            {
                break;
            }
        }

        return _spiritsToSacrifice;
    }

    /// <summary>
    /// Buffs the last entry, which is the most valuable neighbour after sorting, and adds the new
    /// multiplier to that tile's stored total; nothing happens when no neighbours remain.
    /// </summary>
    private void HandleDamageGain(int sacrificeCost)
    {
        if(adjacentSpirits.Count == 0)
        {
            return;
        }
        var buffIndex = adjacentSpirits.Count - 1;
        DamageMultiplier dMod = CreateDamageMultiplier(sacrificeCost);

        var buffedSpirit = adjacentSpirits[buffIndex];
        ModifySpiritData(buffedSpirit.myTile.index,dMod.damageMultiplier);

        buffedSpirit.upgradeHandler.ApplyModifier(dMod);
        MasterAudio.PlaySoundAndForget("Gluttony Buff");
        powerUpVfx.Play(buffedSpirit.transform.position);
    }
    /// <summary>
    /// Integer division drops partial hundreds: 250 souls give multiPerHundred times 2, and any
    /// amount under 100 gives 0.
    /// </summary>
    DamageMultiplier CreateDamageMultiplier(int souls)
    {
        DamageMultiplier newMod = Instantiate(blankMultiplier);
        newMod.damageMultiplier = multiPerHundred * (souls / 100);
        return newMod;
    }
    /// <summary>
    /// Applies a saved total as a single multiplier on the building now on that tile.
    /// </summary>
    private void CreateDamageMultiplier(CubeIndex index, float damageValue)
    {
        BuildingTile bTile =  HexGrid.inst.TileAt(index).buildingTile;
        if(bTile == null)
        {
            return;
        }
        DamageMultiplier newMod = Instantiate(blankMultiplier);
        newMod.damageMultiplier = damageValue;
        bTile.upgradeHandler.ApplyModifier(newMod);
          
    }
    /// <summary>
    /// Selection sort: moves the cheapest remaining building to a new list until none are left,
    /// leaving adjacentSpirits in ascending resale order.
    /// </summary>
    private void SortSpiritCosts()
    {
        List<BuildingTile> _spirits = new List<BuildingTile>();
        while (adjacentSpirits.Count > 0)
        {
            BuildingTile cheapestSpirits = FindCheapestAdjacentSpirit();
            _spirits.Add(cheapestSpirits);
            adjacentSpirits.Remove(cheapestSpirits);
        }
        adjacentSpirits = _spirits;
    }

    /// <summary>
    /// Linear scan for the lowest resale value, where a smallestCost of 0 stands for no value found
    /// yet.
    /// </summary>
    private BuildingTile FindCheapestAdjacentSpirit()
    {
        BuildingTile ret = adjacentSpirits[0];
        int smallestCost = 0;
        for (int i = 0; i < adjacentSpirits.Count; i++)
        {

            int cost = adjacentSpirits[i].GetResaleValue(false);

            if (smallestCost == 0 || cost < smallestCost)
            {
                ret = adjacentSpirits[i];
                smallestCost = cost;
            }
        }
        return ret;
    }

   
    /// <summary>
    /// Adds the building from each occupied neighbour and resets the stored total of each empty one
    /// to 0, so a tile whose building was sold or sacrificed loses its saved bonus.
    /// </summary>
    private void GetAdjacentSpirits()
    {
        for(int i = 0; i < adjacentTiles.Count; i++)
        {
            var tile = adjacentTiles[i];
            if(tile.buildingTile == null)
            {
                SetSpiritData(tile.index, 0);
                continue;
            }
            adjacentSpirits.Add(adjacentTiles[i].buildingTile);
        }
    }

    /// <summary>
    /// Adds one zeroed entry per neighbour tile, with no terrain filter, to the new status's list.
    /// </summary>
    void SetAdjacentTiles()
    {
        adjacentTiles = HexGrid.inst.Neighbours(myTile);
        spiritData = gluttonyStatus.spiritData;
        for (int i = 0; i < adjacentTiles.Count; i++)
        {
            GluttonySpiritData data = new GluttonySpiritData();
            data.spiritIndex = adjacentTiles[i].index;
            data.damageMultiplier = 0;
           spiritData.Add(data);
        }
    }





    /// <summary>
    /// The list is cleared at once but rebuilt at the end of the frame, after the triggering
    /// event's grid changes are in place; WaveManager hosts the coroutine.
    /// </summary>
    private void RecalibrateAdjacentSpirits()
    {
        adjacentSpirits.Clear();
        WaveManager.I.StartCoroutine(DelayedRecalibrate());
    }

    IEnumerator DelayedRecalibrate()
    {
        yield return new WaitForEndOfFrame();
        GetAdjacentSpirits();
        SortSpiritCosts();
        myVisualizer.RecalibrateCosts();
    }

    /// <summary>
    /// Set overwrites and Modify adds to the first entry matching the tile index; an index without
    /// an entry is ignored.
    /// </summary>
    private void SetSpiritData(CubeIndex index, float setTo)
    {
        for (int i = 0; i < spiritData.Count; i++)
        {
            if (spiritData[i].spiritIndex.Equals(index))
            {
                spiritData[i].damageMultiplier = setTo;
                return;
            }
        }
    }
    private void ModifySpiritData(CubeIndex index, float mod)
    {
        for (int i = 0; i < spiritData.Count; i++)
        {
            if (spiritData[i].spiritIndex.Equals(index))
            {
                spiritData[i].damageMultiplier += mod;
                return;
            }
        }
    }
    private void AttemptSoulConsumption()
    {
        if (WaveManager.I.selectedLevel.waveNumber == 0)
        {
            PerformSoulConsumption();
        }
    }

    /// <summary>
    /// Uses the same terrain filter as the dragon shrine, so only usable neighbours get a particle,
    /// while spiritData covers every neighbour.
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
            vfxObj.transform.position = surroundingTiles[i].transform.position + new Vector3(0, 0f, 0);
            ParticleSystem ps = vfxObj.GetComponent<ParticleSystem>();
            
            _hexTiles.Add(surroundingTiles[i], ps);
        }
        hextilePsDict = _hexTiles;
    }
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
    /// Particles play on every usable neighbour with a building and stop on empty ones.
    /// </summary>
    private void CheckVfxStatus()
    {

        foreach (var x in hextilePsDict)
        {
            if (x.Key.buildingTile == null)
            {
                x.Value.Stop();
                continue;
            }
            x.Value.Play();
        }
    }
    /// <summary>
    /// Only painted tiles among the usable neighbours trigger the buff sound and an effect 0.25
    /// above the tile.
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

        if(applicationVfx != null)
        {
            applicationVfx.Play(tile.transform.position + new Vector3(0, .25f, 0));
        }
    }
    /// <summary>
    /// Removes every handler added in HandleInitialization.
    /// </summary>
    private void OnDestroy()
    {
        WaveManager.I.onPreEndWave -= AttemptSoulConsumption;
        TilePainter.I.onBuildingPainted -= RecalibrateAdjacentSpirits;

        TowerSeller.I.onSellTower -= RecalibrateAdjacentSpirits;
        UpgradePanel.I.onResaleRecalculated -= RecalibrateAdjacentSpirits;

        TilePainter.I.onBuildingPainted -= CheckVfxStatus;

        TowerSeller.I.onSellTower -= CheckVfxStatus;
        TilePainter.I.onPaint -= PlayEffect;
    }

    /// <summary>
    /// Debug helpers that log each tile's stored total and the current neighbour list.
    /// </summary>
    private void LogSpiritData()
    { 
        for (int i = 0; i < spiritData.Count; i++)
        {
            Debug.Log($"{i} - {spiritData[i].spiritIndex} {HexGrid.inst.TileAt(spiritData[i].spiritIndex).buildingTile} / {spiritData[i].damageMultiplier}");
        }
    }
    private void LogAdjacentSpirits()
    {
        Debug.Log("logging spirits");
        for (int i = 0; i < adjacentSpirits.Count; i++)
        {
            Debug.Log($"{adjacentSpirits[i]}");
        }
    }
}
