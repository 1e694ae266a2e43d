/*
 * Manages blessings, a spendable count that makes tiles unwalkable and buildable and marks them
 * with a pooled ground effect. tileBlessingDict maps each blessed tile to its effect and is the
 * record that UnblessTile, TurnAllTilesDivine and ResetTileDict work from. Tiles blessed in
 * building mode are not recorded in it. A blessing costs 1, or eleBlessingCost on elemental tiles,
 * plus the tile's blessingCostModifier, floored at 0. Divine blessings and bypassCost spend
 * nothing, and divine ones refund nothing. Wave start hides the blessing panel and, if the
 * difficulty allows, turns every recorded blessing divine; wave end shows the panel again.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TileBlesser : MonoBehaviour
{
    private Dictionary<HexTile, PooledObject> tileBlessingDict = new Dictionary<HexTile, PooledObject>();
    private List<HexTile> tilesToDivine = new List<HexTile>();

    public static TileBlesser I;

    [SerializeField] private PooledObject blessedGroundFx;
    [SerializeField] private PooledObject divineBlessedGroundFx;
    [SerializeField] private MapLoader mapLoader;
    [SerializeField] private TextMeshProUGUI counterTmp;

    public int blessingsPerStage;
    public int blessingsLeft;
    public int eleBlessingCost;

    public MouseFollower blessingFollower;
    public TextMeshPro followerTmp;
    public MouseFollower unblessFollower;

    [Space] public MoveablePanel blessingPanel;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        WaveManager.I.onStartWave += blessingPanel.AnimateOut;
        WaveManager.I.onEndWave += blessingPanel.AnimateIn;

        // unblessState is a static member, so its flag is reset here when this object starts
        // instead of keeping its value from earlier.
        InputStateManager.unblessState.hasRemovedDivineBlessing = false;

        UpdateTmp();

        WaveManager.I.onStartWave += TurnAllTilesDivine;
        mapLoader.onLoadFinished += ResetTileDict;
    }

    public void EnterBlessingState(bool isBlessing)
    {
        // Neither mode can be entered once a wave has started.
        if (WaveManager.I.waveHasStarted) { return; }

        if (isBlessing)
        {
            InputStateManager.SwitchStateTo(InputStateManager.blessingState);
        }
        else
        {
            InputStateManager.SwitchStateTo(InputStateManager.unblessState);
        }
    }

    public event System.Action onPaintedOnPath;
    public event System.Action onBless;
    public void BlessTile(HexTile tile, bool isDivine = false, bool bypassCost = false)
    {
        // Blessing goes through only before a wave starts, or during one after the player has
        // died.
        if (WaveManager.I.waveHasStarted && GameEndHandler.I.playerIsAlive) { return; }
        // Outside building mode an already blessed tile is ignored. In building mode the
        // dictionary is not used, so a tile can be blessed again.
        if (tileBlessingDict.ContainsKey(tile) && !TerrainBuilder.I.inBuildingMode) { return; }

        // For example, an elemental tile with eleBlessingCost 3 and modifier -1 costs 2; a normal
        // tile with modifier -5 gives -4, which becomes 0.
        int blessingCost = 1;
        if (tile.terrainData.isElemental) { blessingCost = eleBlessingCost; }
        blessingCost += tile.blessingCostModifier;
        if (blessingCost < 0) { blessingCost = 0; }

        // When the player can't afford it, the tile is left marked walkable with walkableCheck
        // set, and nothing is spent.
        if (!bypassCost && !isDivine && blessingsLeft < blessingCost)
        {
            CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.NOTENOUGHBLESSINGS", 5f);

            tile.terrainData.walkable = true;
            tile.walkableCheck = true;

            return;
        }

        tile.terrainData.walkable = false;
        tile.terrainData.buildable = true;

        tile.isBlessed = true;

        PooledObject fx;
        if (isDivine)
        {
            tile.blessingIsDivine = true;
            fx = divineBlessedGroundFx.Get<PooledObject>(tile.transform);
        }
        else
        {
            fx = blessedGroundFx.Get<PooledObject>(tile.transform);
        }
        // The same fixed rotation is used in TurnTileDivine, so normal and divine effects line up.
        fx.transform.localRotation = Quaternion.Euler(new Vector3(0f, 30f, 0f));

        if (!TerrainBuilder.I.inBuildingMode)
        {
            // Only tiles recorded here can later be unblessed or turned divine.
            tileBlessingDict.Add(tile, fx);
        }

        // Listeners hear when a blessing lands on a tile that PathChecker reports as being on the
        // path.
        if (PathChecker.I.TileIsOnPath(tile))
        {
            if (onPaintedOnPath != null)
                onPaintedOnPath();
        }

        if (!isDivine && !bypassCost)
        {
            blessingsLeft -= blessingCost;
        }

        UpdateTmp();

        if (onBless != null)
            onBless();
    }

    public event System.Action onUnbless;
    public void UnblessTile(HexTile tile, bool refundBlessings = true)
    {
        // Only recorded tiles without a building on them can be unblessed.
        if (!tileBlessingDict.ContainsKey(tile) || tile.buildingTile != null) { return; }

        int blessingCost = 1;
        // With no refund the cost is 0, which also selects the divine unbless sound below.
        if (!refundBlessings) { blessingCost = 0; }
        else
        {
            if (tile.terrainData.isElemental) { blessingCost = eleBlessingCost; }
            blessingCost += tile.blessingCostModifier;
            if (blessingCost < 0) { blessingCost = 0; }
        }

        // The pooled effect is hidden by deactivation before its entry is removed.
        tileBlessingDict[tile].gameObject.SetActive(false);
        tileBlessingDict.Remove(tile);

        tile.isBlessed = false;
        tile.terrainData.walkable = true;
        tile.walkableCheck = true;
        tile.terrainData.buildable = false;

        // Divine blessings were free, so they give nothing back.
        if (!tile.blessingIsDivine && blessingCost > 0)
        {
            AddBlessings(blessingCost);
            MasterAudio.PlaySoundAndForget("UI Unbless");
        }
        else
        {
            MasterAudio.PlaySoundAndForget("UI Unbless Divine");
        }

        tile.blessingIsDivine = false;

        if (onUnbless != null)
            onUnbless();
    }

    public void InvokePathPaint()
    {
        if (onPaintedOnPath != null)
            onPaintedOnPath();
    }

    public void AddBlessings(int amt)
    {
        blessingsLeft += amt;
        UpdateTmp();
    }

    public void SetBlessingCt(int amt)
    {
        blessingsLeft = amt;
        UpdateTmp();
    }

    public void UpdateTmp()
    {
        counterTmp.text = blessingsLeft.ToString();
    }

    /// <summary>
    /// Shows the same cost formula as BlessTile next to the cursor, in red when blessingsLeft is
    /// below it.
    /// </summary>
    public void SetFollowerTmp(HexTile tile)
    {
        int blessingCost = 1;
        if (tile.terrainData.isElemental) { blessingCost = eleBlessingCost; }
        blessingCost += tile.blessingCostModifier;
        if (blessingCost < 0) { blessingCost = 0; }

        followerTmp.SetText(blessingCost.ToString());

        if (blessingsLeft >= blessingCost)
        {
            followerTmp.color = Color.white;
        }
        else
        {
            followerTmp.color = Color.red;
        }
    }
    private void TurnTileDivine(HexTile tile)
    {
        // Only blessed, not yet divine tiles change. The tile must be a key in tileBlessingDict,
        // which holds when it is called from TurnAllTilesDivine.
        if (!tile.isBlessed || tile.blessingIsDivine) { return; }

        tile.blessingIsDivine = true;
        tileBlessingDict[tile].gameObject.SetActive(false);
        PooledObject fx = divineBlessedGroundFx.Get<PooledObject>(tile.transform);
        fx.transform.localRotation = Quaternion.Euler(new Vector3(0f, 30f, 0f));
        if (!TerrainBuilder.I.inBuildingMode)
            tileBlessingDict[tile] = fx;
    }

    private void TurnAllTilesDivine()
    {
        if (!DifficultyManager.setBlessingsDivine) { return; }

        // The keys are copied first because TurnTileDivine assigns into the dictionary, and
        // changing a Dictionary while enumerating it is not allowed.
        tilesToDivine.Clear();
        foreach (KeyValuePair<HexTile, PooledObject> blessing in tileBlessingDict)
        {
            tilesToDivine.Add(blessing.Key);
        }

        for (int i = 0; i < tilesToDivine.Count; i++)
        {
            TurnTileDivine(tilesToDivine[i]);
        }
    }

    /// <summary>
    /// Runs after a map load and rebuilds the dictionary without entries whose tile or effect has
    /// been destroyed; Unity's null check on these objects counts destroyed ones as null. Building
    /// a new dictionary avoids removing entries during enumeration.
    /// </summary>
    public void ResetTileDict()
    {
        Dictionary<HexTile, PooledObject> dictionary = new Dictionary<HexTile, PooledObject>();

        foreach (KeyValuePair<HexTile, PooledObject> tile in tileBlessingDict)
        {
            if (tile.Key != null && tile.Value != null)
            {
                dictionary.Add(tile.Key, tile.Value);
            }
        }

        tileBlessingDict = dictionary;
    }

    private void LogTileDict()
    {
        foreach (KeyValuePair<HexTile, PooledObject> t in tileBlessingDict)
        {
            Debug.Log($"{t}.");
        }
    }

    private void OnDestroy()
    {
        // Removes each of the four handlers added in Start.
        WaveManager.I.onStartWave -= blessingPanel.AnimateOut;
        WaveManager.I.onStartWave -= TurnAllTilesDivine;
        WaveManager.I.onEndWave -= blessingPanel.AnimateIn;
        mapLoader.onLoadFinished -= ResetTileDict;
    }
}
