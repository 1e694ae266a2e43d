/*
 * Builds the stat rows shown when the pointer enters an elite enemy's tooltip, from the elite's
 * modifier list. Each stat getter scans that list for one modifier type and totals it; getters
 * with nothing to report return null, and FillMods drops those before filling StatItem slots in
 * order and hiding the unused ones. Health and speed rows are always produced, followed by one row
 * per ability modifier.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EliteModTracker : MonoBehaviour, IPointerEnterHandler
{
    public EliteScaler eliteScaler;
    List<EliteModifier> modList;
    public List<StatItem> statItems;
    /// <summary>
    /// Reused across calls: GetModStats clears and refills this same list, so the removals in
    /// FillMods only affect the current pass.
    /// </summary>
    List<StatItemData> stats = new List<StatItemData>();
    List<StatItemData> abilityList = new List<StatItemData>();
    // Start is called before the first frame update
    void Start()
    {
        // Start must run before FillMods, because every stat getter reads modList.
        modList = eliteScaler.eliteMods;
    }

    public void FillMods()
    {
        List<StatItemData> datas = GetModStats();
        int index = 0;
        // The index advances only when an entry is kept, so after removing a null the same index
        // is checked again and the filled slots stay packed. Example: [health, speed, null, null,
        // ability] fills slots 0 to 2 and hides the rest.
        while (index < datas.Count)
        {
            if (datas[index] == null) // Remove Null Entries
            {
                datas.RemoveAt(index);
                continue;
            }

            statItems[index].gameObject.SetActive(true);
            statItems[index].FillStat(datas[index]);
            index++;
        }

        for (; index < statItems.Count; index++) // Turn off remaining items
        {
            statItems[index].gameObject.SetActive(false);
        }
    }

    List<StatItemData> GetModStats()
    {
        stats.Clear();
        // The order of these calls is the display order; armor and regen may be null and are
        // removed in FillMods.
        stats.Add(GetHealth());
        stats.Add(GetBaseSpeed());
        stats.Add(GetHealthRegen());
        stats.Add(GetArmor());

        List<StatItemData> _abilityList = GetAbilities();
        for (int i = 0; i < _abilityList.Count; i++)
        {
            stats.Add(_abilityList[i]);
        }

        return stats;
    }

    List<StatItemData> GetAbilities()
    {
        abilityList.Clear();

        for (int i = 0; i < modList.Count; i++)
        {
            if (modList[i] is not EliteAbilityModifier data)
                continue;
            StatItemData s = new StatItemData();
            s.statName = LocalizationManager.GetTranslation(data.selectedAbility.AbilityDesc);
            s.hasDescription = false;

            abilityList.Add(s);
        }

        return abilityList;
    }

    StatItemData GetArmor()
    {
        float armorAmount = 0;
        for (int i = 0; i < modList.Count; i++)
        {
            if (modList[i] is not EliteArmorModifier data)
                continue;
            armorAmount += data.bonusArmorValue;
        }

        // Returning null drops the row when no armor bonus is present.
        if (armorAmount <= 0)
            return null;


        StatItemData s = new StatItemData();
        s.statName = LocalizationManager.GetTranslation("ENEMY.ELITESTATS.ARMOR.LABEL");
        s.statValue = armorAmount.ToString();
        s.hasDescription = false;

        return s;
    }

    StatItemData GetHealthRegen()
    {
        float regenAmount = 0;
        for (int i = 0; i < modList.Count; i++)
        {
            if (modList[i] is not EliteRegenModifier data)
                continue;
            regenAmount += data.bonusRegenValue;
        }

        if (regenAmount <= 0)
            return null;


        StatItemData s = new StatItemData();
        s.statName = LocalizationManager.GetTranslation("ENEMY.ELITESTATS.HEALTHREGEN.LABEL");
        s.statValue = regenAmount.ToString();
        s.hasDescription = false;

        return s;
    }

    StatItemData GetBaseSpeed()
    {
        StatItemData s = new StatItemData();
        float increaseSpeed = 0;
        // Starts from the scaler's base speed modifier, then adds each speed modifier on top.
        increaseSpeed += eliteScaler.baseSpeedMod.increaseSpeedBy;
        for (int i = 0; i < modList.Count; i++)
        {
            if (modList[i] is not EliteSpeedModifier data)
                continue;
            increaseSpeed += data.increaseSpeedBy;
        }

        s.statName = LocalizationManager.GetTranslation("ENEMY.ELITESTATS.BASESPEED.LABEL");
        s.statValue = increaseSpeed.ToString();
        s.hasDescription = false;

        return s;
    }

    StatItemData GetHealth()
    {
        StatItemData s = new StatItemData();
        float healthValue = 1;

        for (int i = 0; i < modList.Count; i++)
        {
            if (modList[i] is not EliteHealthModifier data)
                continue;
            // Percentages compound rather than add: 50% and 20% give 1 * 1.5 * 1.2 = 1.8, so after
            // subtracting 1 the row reads "80%". With no health modifiers it reads "0%".
            healthValue *= 1 + (data.healthIncreasePercentage * 0.01f);
        }
        healthValue -= 1;

        s.statName = LocalizationManager.GetTranslation("ENEMY.ELITESTATS.BONUSHEALTH.LABEL");
        s.statValue = (healthValue * 100).ToString("N0") + "%";
        s.hasDescription = false;

        return s;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        FillMods();
    }
}
