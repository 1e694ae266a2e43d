/*
 * Collects per-game combat counts and spirit damage trackers in a single scene instance reached
 * through I, then turns them into localized rows for the end-game stats panel. FillStats builds
 * row data from the getters, drops any row that came back null, and fills the statItems slots in
 * order, hiding slots left over. Lives lost is derived from the difficulty settings and
 * LifeTracker. The best spirit comes from the tracker with the highest total damage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class GameStatTracker : MonoBehaviour
{
    // References
    public List<StatItem> statItems;

    // Stats
    public int burnCt;
    public int shockCt;
    public int windedCt;
    public int elitesKilled;
    public int abilityCt;

    public List<TowerDamageTracker> damageTrackers;

    // Static
    public static GameStatTracker I;

    public void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;

        ResetStats();
    }

    /// <summary>
    /// The order here sets the order the rows appear in; the list is the shared dataList field,
    /// cleared and refilled on each call.
    /// </summary>
    private List<StatItemData> GetStats()
    {
        dataList.Clear();
        // Add stats to dataList
        dataList.Add(GetLivesLost());
        dataList.Add(GetBurnCt());
        dataList.Add(GetShockCt());
        dataList.Add(GetWindedCt());
        dataList.Add(GetEliteKillCount());
        dataList.Add(GetAbilityCount());
        dataList.Add(GetBestSpirit());

        return dataList;
    }

    public void FillStats()
    {
        // Make sure all statItems have the right data
        var data = GetStats();

        int index = 0;
        // Null rows are removed in place without advancing index, so the next row shifts into the
        // same slot; e.g. with the best-spirit row null, six rows fill slots 0 to 5. statItems
        // must have at least as many entries as there are non-null rows.
        while (index < data.Count)
        {
            if (data[index] == null)
            {
                data.RemoveAt(index);
                continue;
            }

            statItems[index].gameObject.SetActive(true);
            statItems[index].FillStat(data[index]);

            index++;
        }

        // Disable any extra statItems
        for (; index < statItems.Count; index++)
        {
            statItems[index].gameObject.SetActive(false);
        }
    }

    private StatItemData GetLivesLost()
    {
        // Return data for livesLost
        StatItemData data = new StatItemData
        {
            statName = I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.LIVESLOST", localizeParametersRTL: true)
        };

        // Fragile difficulty counts as starting with one life whatever the settings say; e.g. 20
        // starting lives with 14 left shows 6.
        int startLives = DifficultyManager.I.selectedSettings.lives;
        if (LivesAreFragile())
        {
            startLives = 1;
        }
        int currentLives = LifeTracker.I.Count;
        data.statValue = $"{startLives - currentLives}";
        data.hasDescription = false;

        return data;
    }

    private StatItemData GetBurnCt()
    {
        // Return data for burnCt
        StatItemData data = new StatItemData
        {
            statName = I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.ENEMIESBURNT", localizeParametersRTL: true),
            statValue = burnCt.ToString(),
            hasDescription = false
        };

        return data;
    }

    private StatItemData GetShockCt()
    {
        // Return data for shockCt
        StatItemData data = new StatItemData
        {
            statName = I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.ENEMIESSHOCKED", localizeParametersRTL: true),
            statValue = shockCt.ToString(),
            hasDescription = false
        };
        return data;
    }

    private StatItemData GetWindedCt()
    {
        // Return data for windedCt
        StatItemData data = new StatItemData
        {
            statName = I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.ENEMIESWINDED", localizeParametersRTL: true),
            statValue = windedCt.ToString(),
            hasDescription = false
        };

        return data;
    }

    private StatItemData GetEliteKillCount()
    {
        // Return data for elitesKilled
        StatItemData data = new StatItemData
        {
            statName = I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.ELITESKILLED", localizeParametersRTL: true),
            statValue = elitesKilled.ToString(),
            hasDescription = false
        };

        return data;
    }

    private StatItemData GetAbilityCount()
    {
        // Return data for abilityCt
        StatItemData data = new StatItemData
        {
            statName = I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.ABILITIESUSED", localizeParametersRTL: true),
            statValue = abilityCt.ToString(),
            hasDescription = false
        };

        return data;
    }

    private StatItemData GetBestSpirit()
    {
        // Return data for BestSpirit
        StatItemData data = new StatItemData
        {
            statName = I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.BESTSPIRIT", localizeParametersRTL: true),
        };

        // An empty damageTrackers list returns null. Because the comparison uses <=, a tie picks the later
        // tracker.
        if (damageTrackers.Count == 0)
        {
            return null;
        }
        // Starts with the first tracker and walks the rest, keeping the one with the highest
        // totalDamage.
        TowerDamageTracker bestDamageTracker = damageTrackers[0];
        for (int i = 1; i < damageTrackers.Count; i++)
        {
            if (bestDamageTracker.totalDamage <= damageTrackers[i].totalDamage)
            {
                bestDamageTracker = damageTrackers[i];
            }
        }

        // The spirit's name comes from the BuildingTile above the tracker in the hierarchy;
        // without one there is no row.
        BuildingTile buildingTile = bestDamageTracker.GetComponentInParent<BuildingTile>();
        if (buildingTile == null)
        {
            return null;
        }
        // The localized value template receives the translated spirit title as argument 0 and the
        // damage string as argument 1.
        data.statValue = string.Format(
            I2.Loc.LocalizationManager.GetTranslation("UI.ENDGAMESTATS.BESTSPIRIT.VALUE", 
            localizeParametersRTL: true),
            I2.Loc.LocalizationManager.GetTranslation(buildingTile.spiritTitle, localizeParametersRTL: true),
            bestDamageTracker.TotalDamageString
        );
        data.hasDescription = false;

        return data;
    }

    /// <summary>
    /// Reused buffer returned by GetStats; FillStats edits it in place.
    /// </summary>
    private List<StatItemData> dataList = new List<StatItemData>();

    /// <summary>
    /// True when any selected difficulty modifier is a FragileDifficultyMod.
    /// </summary>
    private bool LivesAreFragile()
    {
        var mods = DifficultyManager.I.selectedDifficultyMods;
        for (int i = 0; i < mods.Count; i++)
        {
            if (mods[i] is FragileDifficultyMod)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Called once from Awake; zeroes the burn, shock, winded and elite counts and empties the
    /// tracker list.
    /// </summary>
    private void ResetStats()
    {
        burnCt = 0;
        shockCt = 0;
        windedCt = 0;
        elitesKilled = 0;
        damageTrackers.Clear();
    }
}
