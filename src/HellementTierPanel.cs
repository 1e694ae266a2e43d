/*
 * Hover panel listing one element's effect stats for each tier, read from the first tile effect of
 * that element held by TileTierHandler. FillPanel hides every element's objects, lets one Set
 * method write title, description, stat labels and per-tier values, then greys tiers above the
 * current one and outlines the current one before activating the panel. Fire and lightning use
 * three stat rows; wind uses two rows with their own value texts. Each Set method also resizes the
 * panel and moves the tooltip.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HellementTierPanel : HoverPanel
{
    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI descTmp;
    public List<GameObject> fireObjs;
    public List<GameObject> lightningObjs;
    public List<GameObject> windObjs;
    [Space]
    public List<GameObject> outlineObjs;
    public List<TextMeshProUGUI> tierLabels;
    public List<TextMeshProUGUI> tierLabelsWind;

    [Space]
    public List<TextMeshProUGUI> stat1Labels;
    public List<TextMeshProUGUI> stat2Labels;
    public List<TextMeshProUGUI> stat3Labels;
    [Space]
    public List<TextMeshProUGUI> stat1Values;
    public List<TextMeshProUGUI> stat2Values;
    public List<TextMeshProUGUI> stat3Values;

    [Space]
    public List<TextMeshProUGUI> stat1ValuesWind;
    public List<TextMeshProUGUI> stat2ValuesWind;

    [Space]
    public RectTransform panelTransform;
    public RectTransform tooltipTransform;

    /// <summary>
    /// Cached from TileTierHandler; only index 0 of each tile list is read, and its arrays hold one
    /// value per tier.
    /// </summary>
    BurningTileEffect fireTile;
    LightningTileEffect lightningTile;
    WindyTileEffect windTile;
    TileTierHandler tierHandler;

    private void Start()
    {
        GetReferences();
    }

    void GetReferences()
    {
        tierHandler = TileTierHandler.I;
        fireTile = tierHandler.fireTiles[0];
        lightningTile = tierHandler.lightningTiles[0];
        windTile = tierHandler.windTiles[0];
        
    }

    public void FillPanel(ElementType element)
    {
        // Refetches the cached tiles if FillPanel runs before Start has cached them.
        if (fireTile == null)
        {
            GetReferences();
        }

        // All three element groups are hidden first so only the chosen one remains visible.
        for (int i = 0; i < fireObjs.Count; i++)
        {
            fireObjs[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < lightningObjs.Count; i++)
        {
            lightningObjs[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < windObjs.Count; i++)
        {
            windObjs[i].gameObject.SetActive(false);
        }

        switch (element)
        {
            case ElementType.Fire:
                SetFire();
                break;
            case ElementType.Lightning:
                SetLightning();
                break;
            case ElementType.Wind:
                SetWind();
                break;
        }

        // Activated last, after content, colors and size are all set.
        ActivatePanel();
    }

    void SetFire()
    {
        titleTmp.text = LocalizationManager.GetTranslation("HELLEMENT.FIRE.LABEL");
        descTmp.text = BurningTileEffect.effectDesc;
        for (int i = 0; i < fireObjs.Count; i++)
        {
            fireObjs[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < stat1Labels.Count; i++)
        {
            stat1Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.DURATION"));
        }

        for (int i = 0; i < stat2Labels.Count; i++)
        {
            stat2Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.INCREASEDDAMAGE"));
        }

        for (int i = 0; i < stat3Labels.Count; i++)
        {
            stat3Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.REGENREDUCTIONAMOUNT"));
        }

        for (int i = 0; i < stat1Values.Count; i++)
        {
            // The translated string is a format pattern and the burn time fills its placeholder.
            stat1Values[i].text = String.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), fireTile.burnTimes[i]);
        }

        for (int i = 0; i < stat2Values.Count; i++)
        {
            // Fractions are shown as percents: 0.25 becomes "25%".
            stat2Values[i].text = (fireTile.incDamageValues[i] * 100).ToString() + "%";
        }

        for (int i = 0; i < stat3Values.Count; i++)
        {
            // Shown as the amount removed from 100: a regen value of 75 reads "25%".
            stat3Values[i].text = (100 - fireTile.regenValues[i]).ToString() + "%";
        }

        // Stored tiers are zero-based, so adding 1 turns the tier into the number of tiers
        // reached.
        SetTierColors(tierHandler.fireTier + 1);

        // Each element sets its own panel size and tooltip offset after its content is written.
        panelTransform.sizeDelta = new Vector2(460, 290);
        tooltipTransform.anchoredPosition = new Vector3(0, -138);
    }

    void SetLightning()
    {
        titleTmp.text = LocalizationManager.GetTranslation("HELLEMENT.LIGHTNING.LABEL");
        descTmp.text = LightningTileEffect.effectDesc;
        for (int i = 0; i < lightningObjs.Count; i++)
        {
            lightningObjs[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < stat1Labels.Count; i++)
        {
            stat1Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.DURATION"));
        }

        for (int i = 0; i < stat2Labels.Count; i++)
        {
            stat2Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.ENEMIESDAMAGED"));
        }

        for (int i = 0; i < stat3Labels.Count; i++)
        {
            stat3Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.DAMAGEPERCENTAGE"));
        }

        for (int i = 0; i < stat1Values.Count; i++)
        {
            stat1Values[i].text = String.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), lightningTile.shockTimes[i]);
        }

        // Per-tier stats: the bounce count is shown as is, while the damage fraction is scaled by
        // 100 below.
        for (int i = 0; i < stat2Values.Count; i++)
        {
            stat2Values[i].text = lightningTile.stats[i].bounces.ToString();
        }
        
        for (int i = 0; i < stat3Values.Count; i++)
        {
            stat3Values[i].text = (lightningTile.stats[i].percentDamage * 100).ToString() + "%";
        }

        SetTierColors(tierHandler.lightningTier + 1);
        panelTransform.sizeDelta = new Vector2(460, 295);
        tooltipTransform.anchoredPosition = new Vector3(0, -145);
    }

    void SetWind()
    {
        titleTmp.text = LocalizationManager.GetTranslation("HELLEMENT.WIND.LABEL");
        descTmp.text = WindyTileEffect.effectDesc;

        for (int i = 0; i < windObjs.Count; i++)
        {
            windObjs[i].gameObject.SetActive(true);
        }


        for (int i = 0; i < stat1Labels.Count; i++)
        {
            stat1Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.DURATION"));
        }

        for (int i = 0; i < stat2Labels.Count; i++)
        {
            stat2Labels[i].SetText(LocalizationManager.GetTranslation("HELLEMENT.SLOWPERCENTAGE"));
        }

        // Wind writes only its own two value lists; stat1Values to stat3Values are left as last
        // filled.
        for (int i = 0; i < stat1ValuesWind.Count; i++)
        {
            stat1ValuesWind[i].text = String.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), windTile.effectTimes[i]);
        }

        for (int i = 0; i < stat2ValuesWind.Count; i++)
        {
            // Speed reductions are shown unscaled, with a percent sign appended.
            stat2ValuesWind[i].text = windTile.speedReductions[i].ToString() + "%";
        }

        SetTierColors(tierHandler.windTier + 1);
        panelTransform.sizeDelta = new Vector2(460, 230);
        tooltipTransform.anchoredPosition = new Vector3(0, -120);
    }

    /// <summary>
    /// Takes a one-based count of tiers reached: greys everything, whitens the first tier entries
    /// of every value and label list, and lights one outline in each row. Example: tier 2 whitens
    /// indexes 0 and 1 and lights outlines 1 and 4.
    /// </summary>
    void SetTierColors(int tier)
    {
        for (int i = 0; i < stat1Values.Count; i++)
        {
            stat1Values[i].color = Color.gray;
            stat2Values[i].color = Color.gray;
            stat3Values[i].color = Color.gray;
            tierLabels[i].color = Color.gray;
            tierLabelsWind[i].color = Color.gray;
            outlineObjs[i].SetActive(false);
            outlineObjs[i + 3].SetActive(false);
        }

        for (int i = 0; i < stat1ValuesWind.Count; i++)
        {
            stat1ValuesWind[i].color = Color.gray;
            stat2ValuesWind[i].color = Color.gray;
        }

        // Indexes both the three-row and the wind lists up to tier, so each needs at least tier
        // entries.
        for (int i = 0; i < tier; i++)
        {
            stat1Values[i].color = Color.white;
            stat2Values[i].color = Color.white;
            stat3Values[i].color = Color.white;

            stat1ValuesWind[i].color = Color.white;
            stat2ValuesWind[i].color = Color.white;

            tierLabels[i].color = Color.white;
            tierLabelsWind[i].color = Color.white;
        }

        // tier must be at least 1, or this index is negative.
        outlineObjs[tier - 1].SetActive(true);
        outlineObjs[tier + 2].SetActive(true);
    }

    public void DisablePanel()
    {
        DeactivatePanel();
    }
}
