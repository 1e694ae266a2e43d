/*
 * Singleton holding the current fire, lightning and wind tiers and the lists of live tile effects,
 * which the tiles add and remove themselves. An upgrade raises one element's tier by one, calls
 * SetTier on every registered tile of that element, then raises that element's event with the new
 * tier. SetTiers sets all three tiers at once without raising events. Reset, from IResettable,
 * returns all three to 0.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TileTierHandler : MonoBehaviour, IResettable
{
    public static TileTierHandler I;

    private void Awake()
    {
        if (I != null)
        {
            Debug.Log("singleton error, destroying object");
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    public List<BurningTileEffect> fireTiles;
    public List<LightningTileEffect> lightningTiles;
    public List<WindyTileEffect> windTiles;

    public int fireTier;
    public int lightningTier;
    public int windTier;

    [Space]
    public TextMeshProUGUI fireTmp;
    public TextMeshProUGUI lightningTmp;
    public TextMeshProUGUI windTmp;

    [Space]
    public TextMeshProUGUI fireTitleTmp;
    public TextMeshProUGUI lightningTitleTmp;
    public TextMeshProUGUI windTitleTmp;

    public delegate void TierUpgradeEvent(int newTier);

    public event TierUpgradeEvent onFireUpgrade;
    public event TierUpgradeEvent onLightningUpgrade;
    public event TierUpgradeEvent onWindUpgrade;

    public void UpgradeElement(ElementType element)
    {
        switch (element)
        {
            // Element types other than these three change nothing.
            default: break;
            case ElementType.Fire:
                // The tier is not capped here; each tile's per-tier arrays must have an entry for
                // it, for example length 3 for tiers 0 to 2.
                fireTier++;
                for (int e = 0; e < fireTiles.Count; e++)
                {
                    fireTiles[e].SetTier(fireTier);
                }
                // Subscribers get the new tier, for example 1 after the first upgrade from 0.
                if (onFireUpgrade != null)
                    onFireUpgrade(fireTier);
                break;

            case ElementType.Lightning:
                lightningTier++;
                for (int i = 0; i < lightningTiles.Count; i++)
                {
                    lightningTiles[i].SetTier(lightningTier);
                }
                if (onLightningUpgrade != null)
                    onLightningUpgrade(lightningTier);
                break;

            case ElementType.Wind:
                windTier++;
                for (int i = 0; i < windTiles.Count; i++)
                {
                    windTiles[i].SetTier(windTier);
                }
                if (onWindUpgrade != null)
                    onWindUpgrade(windTier);
                break;
        }
    }

    /// <summary>
    /// Pushes the given tiers to every registered tile, even unchanged ones, and raises no upgrade
    /// events.
    /// </summary>
    public void SetTiers(int fire, int lightning, int wind)
    {
        fireTier = fire;
        lightningTier = lightning;
        windTier = wind;

        for (int i = 0; i < fireTiles.Count; i++)
        {
            fireTiles[i].SetTier(fireTier);
        }
        for (int i = 0; i < lightningTiles.Count; i++)
        {
            lightningTiles[i].SetTier(lightningTier);
        }
        for (int i = 0; i < windTiles.Count; i++)
        {
            windTiles[i].SetTier(windTier);
        }
    }

    public void Reset()
    {
        SetTiers(0, 0, 0);
    }

    public void UpgradeFire()
    {
        UpgradeElement(ElementType.Fire);
    }
    public void UpgradeLightning()
    {
        UpgradeElement(ElementType.Lightning);
    }
    public void UpgradeWind()
    {
        UpgradeElement(ElementType.Wind);
    }
}
