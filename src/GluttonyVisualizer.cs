/*
 * Shows the soul cost of a gluttony shrine's sacrifice, plus one buff marker and one sacrifice
 * marker on each adjacent tile. InitializeVisualizer places the object on the shrine, rebuilds the
 * markers and subscribes to soul-count changes. RecalibrateCosts reads the current SacrificeCost
 * and refreshes the label and both marker sets. Whenever affordability flips, the label and sprite
 * turn white or red and the markers are recomputed. The soul subscription is removed in OnDestroy.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
public class GluttonyVisualizer : MonoBehaviour
{
    [SerializeField] private GameObject buffObj;
    [SerializeField] private GameObject sacObj;

    /// <summary>
    /// Keyed by adjacent tile and assigned only by SetupIndicators, so the keys match the shrine's
    /// adjacentTiles at the last initialization.
    /// </summary>
    private Dictionary<HexTile, GameObject> buffIndicators;

    private Dictionary<HexTile, GameObject> sacIndicators;
    [SerializeField] private TextMeshProUGUI tmp;
    [SerializeField] private SpriteRenderer sr;
    private GluttonyShrine shrineScript;
    private int sacCost;
    private bool isEnough;
    /// <summary>
    /// Must run before RecalibrateCosts or any soul change, because the marker methods read
    /// shrineScript and the dictionaries set here.
    /// </summary>
    public void InitializeVisualizer(GluttonyShrine shrine)
    {
        shrineScript = shrine;
        this.transform.position = shrine.myTile.transform.position;

        ClearAllIndicators();
        SetupIndicators(shrine.adjacentTiles, transform);

        // Forcing true means the check below flips only when souls do not exceed sacCost. For
        // example, with sacCost still 0 and 0 souls, 0 > 0 is false, so the display turns red.
        isEnough = true;
        CheckSacrificeStatus();
        // Removing before adding leaves a single subscription even if InitializeVisualizer is
        // called more than once.
        ResourceManager.I.souls.OnChange -= CheckSacrificeStatus;
        ResourceManager.I.souls.OnChange += CheckSacrificeStatus;
    }
    public void RecalibrateCosts()
    {
        sacCost = shrineScript.SacrificeCost;
        tmp.SetText(sacCost.ToString());
        CheckSacrificeStatus();

        SetBuffIndicator();
        SetSacIndicators();
    }
    private void CheckSacrificeStatus()
    {
        int souls = ResourceManager.I.souls.Count;
        // Reacts only to a change of state. The test is strictly greater, so souls equal to the
        // cost count as not enough: 10 souls against a cost of 10 shows red.
        if (isEnough != souls > sacCost)
        {
            isEnough = souls > sacCost;

            if (isEnough) SetEnough();
            else SetNotEnough();

            SetBuffIndicator();
            SetSacIndicators();
        }
    }
    private void SetEnough()
    {
        tmp.color = Color.white;
        sr.color = Color.white;
    }

    private void SetNotEnough()
    {
        tmp.color = Color.red;
        sr.color = Color.red;
    }

    /// <summary>
    /// Spawns a buff and a sacrifice marker at each tile's position under parent. Dictionary.Add
    /// throws if the same tile appears twice in the list.
    /// </summary>
    private void SetupIndicators(List<HexTile> adjacentTiles, Transform parent)
    {
        Dictionary<HexTile, GameObject> bmDict = new Dictionary<HexTile, GameObject>();

        Dictionary<HexTile, GameObject> sacDict = new Dictionary<HexTile, GameObject>();

        for (int i = 0; i < adjacentTiles.Count; i++)
        {
            GameObject buffInst = Instantiate(buffObj, parent);
            GameObject sacInst = Instantiate(sacObj, parent);
            buffInst.transform.position = adjacentTiles[i].transform.position;
            sacInst.transform.position = adjacentTiles[i].transform.position;
            bmDict.Add(adjacentTiles[i], buffInst);
            sacDict.Add(adjacentTiles[i], sacInst);
        }

        buffIndicators = bmDict;
        sacIndicators = sacDict;
    }

    /// <summary>
    /// Leaves active only the buff marker under the last spirit in adjacentSpirits. That spirit's
    /// tile must be a key in buffIndicators for the lookup to succeed.
    /// </summary>
    private void SetBuffIndicator()
    {
        //if there are no spirits being buffed X all are false
        if (shrineScript.adjacentSpirits.Count == 0)
        {
            foreach (KeyValuePair<HexTile,GameObject> pair in buffIndicators)
            {
                pair.Value.SetActive(false);
            }
            return;
        }

        //determine which tile the spirit that received the buff is on
        GameObject indicator = buffIndicators[shrineScript.adjacentSpirits[shrineScript.adjacentSpirits.Count - 1].myTile];
        //compare each gameobject and set either true or false
        foreach (KeyValuePair<HexTile, GameObject> pair in buffIndicators)
        {
            pair.Value.SetActive(pair.Value == indicator);
        }
    }

    /// <summary>
    /// When souls suffice, every sacrifice marker is hidden. Otherwise the markers light exactly
    /// the tiles of the spirits that GetSacrificedSpirits returns for the current SacrificeCost.
    /// </summary>
    private void SetSacIndicators()
    {
        //if the sacrifice cost is a match then everything is false
        if (isEnough)
        {
            foreach (KeyValuePair<HexTile, GameObject> pair in sacIndicators)
            {
                pair.Value.SetActive(false);
            }
            return;
        }

        //determine all spirits that will be sacrificed if satisfied
        List<BuildingTile> sacrificedSpirits = shrineScript.GetSacrificedSpirits(shrineScript.SacrificeCost);
        // Tiles of the returned spirits; a tile without a marker lights nothing.
        List<HexTile> tiles = new();

        for(int i = 0; i < sacrificedSpirits.Count; i++)
        {
            tiles.Add(sacrificedSpirits[i].myTile);
        }


        //compare each gameobject and set either true or false
        foreach (KeyValuePair<HexTile, GameObject> pair in sacIndicators)
        {
            pair.Value.SetActive(tiles.Contains(pair.Key));
        }
    }

    private void ClearAllIndicators()
    {
        ClearDictionary(buffIndicators);
        ClearDictionary(sacIndicators);
    }

    /// <summary>
    /// The null check covers calls made before the first SetupIndicators. Each marker object is
    /// destroyed, then the dictionary is emptied.
    /// </summary>
    private void ClearDictionary(Dictionary<HexTile,GameObject> dict)
    {
        if (dict == null) return;

        foreach(KeyValuePair<HexTile,GameObject> pair in dict)
        {
            Destroy(pair.Value);
        }
        dict.Clear();
    }

    /// <summary>
    /// Unsubscribes so the soul resource stops calling into a destroyed visualizer.
    /// </summary>
    private void OnDestroy()
    {
        ResourceManager.I.souls.OnChange -= CheckSacrificeStatus;
    }





}
