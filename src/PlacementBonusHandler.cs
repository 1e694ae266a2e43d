/*
 * Gives a tower extra stats when it sits on an elemental tile. On Start it reads the upgrade tree
 * and the parent hex tile's terrain. For fire, lightning or wind terrain it picks that element's
 * tier list from the tree, plays the placement effect and flags the tree. It then registers the
 * tower with EquilibriumManager and applies every tier up to the element's current global tier.
 * ApplyTier is also subscribed to that element's TileTierHandler upgrade event, so later global
 * upgrades reach this tower, and OnDestroy undoes the subscription and the registration.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlacementBonusHandler : MonoBehaviour
{
    bool tileIsElemental;
    ElementType myElementType;
    BuildingTile mySpirit;
    UpgradeHandler myUpgradeHandler;

    UpgradeTree myTree;

    List<PlacementBonusTier> myElementTiers;

    ModelUpgradeHandler myModelUpgradeHandler;

    private void Start()
    {
        CheckForElements();
    }

    public void CheckForElements()
    {
        myUpgradeHandler = GetComponent<UpgradeHandler>();
        myTree = myUpgradeHandler.tree;
        HexTile tile = GetComponentInParent<HexTile>();
        TerrainTile terrain = tile.terrainData;
        // A spirit assigned before Start is kept; otherwise the tile's building is used.
        if(mySpirit == null)
        {
            mySpirit = tile.buildingTile;
        }

        tileIsElemental = terrain.isElemental;

        // Non-elemental tiles stop here, so myElementTiers and myModelUpgradeHandler stay unset
        // and ApplyTier is never reached through this path.
        if (!tileIsElemental)
        {
            return;
        }
        myModelUpgradeHandler = GetComponent<ModelUpgradeHandler>();
        myElementType = terrain.elementType;



        int myTier = 0;
        switch (myElementType)
        {
            case ElementType.Fire:
                myElementTiers = myTree.fireTiers;
                myTier = TileTierHandler.I.fireTier;

                terrain.firePlacementVFX.Play(transform.position);

                TileTierHandler.I.onFireUpgrade += ApplyTier;

                myTree.isOnFire = true;
                break;
            case ElementType.Lightning:
                myElementTiers = myTree.lightningTiers;
                myTier = TileTierHandler.I.lightningTier;

                terrain.lightningPlacementVFX.Play(transform.position);

                TileTierHandler.I.onLightningUpgrade += ApplyTier;

                myTree.isOnLightning = true;
                break;
            case ElementType.Wind:
                myElementTiers = myTree.windTiers;
                myTier = TileTierHandler.I.windTier;

                terrain.windPlacementVFX.Play(transform.position);

                TileTierHandler.I.onWindUpgrade += ApplyTier;

                myTree.isOnWind = true;
                break;
            // Any other element type exits without subscribing, flagging the tree or registering a
            // spirit.
            default:
                return;
        }

        EquilibriumManager.I.AddSpirit(mySpirit.myTowerType, myElementType);

        // Tiers add up, so every tier up to the current one is applied. For example, with fireTier
        // 2 the loop calls ApplyTier(0), ApplyTier(1) and ApplyTier(2). Later rises arrive through
        // the event's int argument.
        for (int i = 0; i < myTier + 1; i++)
        {
            ApplyTier(i);
        }
    }

    void ApplyTier(int tierNumber)
    {
        // tierNumber indexes the tier list directly, so it must be below myElementTiers.Count.
        ApplyMods(myElementTiers[tierNumber].modifiers);
        // Model changes are optional. They are skipped when the object has no ModelUpgradeHandler
        // or the tier defines no model upgrade.
        if(myModelUpgradeHandler != null && myElementTiers[tierNumber].modelUpgrade != null)
        {
            myModelUpgradeHandler.ApplyModelUpgrade(myElementTiers[tierNumber].modelUpgrade);
        }
    }
    void ApplyMods(List<Modifier> mods)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            myUpgradeHandler.ApplyModifier(mods[i]);
        }
    }

    private void OnDestroy()
    {
        // Cleanup is gated on the same flag Start set, since only elemental tiles ever subscribed.
        if (tileIsElemental)
        {
            switch (myElementType)
            {
                case ElementType.Fire:
                    TileTierHandler.I.onFireUpgrade -= ApplyTier;
                    break;
                case ElementType.Lightning:
                    TileTierHandler.I.onLightningUpgrade -= ApplyTier;
                    break;
                case ElementType.Wind:
                    TileTierHandler.I.onWindUpgrade -= ApplyTier;
                    break;
            }

            EquilibriumManager.I.RemoveSpirit(mySpirit.myTowerType, myElementType);
        }
    }



    
    
}
