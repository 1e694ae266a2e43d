/*
 * Overwrites chosen settings of the tower's MegaTrap and MegaTrapDebuffer, and each edit flag
 * decides whether its group of values is copied. If either component is missing when the modifier
 * is applied and waitForCreation is set, the modifier subscribes to the creation handler's
 * confirmation. It applies the edits once the tower's tile is confirmed as a Wind elemental tile.
 * If that tile is sold first, both subscriptions are dropped.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Edit Mega Trap")]
public class EditMegaTrap : TowerModifier
{
    public bool editDebuffDuration;
    public float debuffDuration;

    public bool editMultiPerHit;
    public float multiPerHit;

    public bool editTriggerRate;
    public float triggerRate;

    public bool editStun;
    public bool stunEnemies;
    public float stunDuration;
    public float multiThreshold;

    public bool editGeneration;
    public bool generateSporeOnDeath;

    public bool editAnimationSpeed;
    public float animSpeed;

    public bool waitForCreation;
    HexTile myTile;
    MegaTrap megaTrap;
    MegaTrapDebuffer debuffer;
    UpgradeHandler upgradeHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        upgradeHandler = mono.GetComponent<UpgradeHandler>();

        GetReferences();
        if (megaTrap == null || debuffer == null)
        {
            if (waitForCreation)
            {
                HellementCreationHandler.I.onConfirmSelection += CheckForTrap;
                TowerSeller.I.onSellGetTile += CheckIfSold;
                // The tile is stored so that CheckForTrap can read its terrain and CheckIfSold can
                // match the sold tile.
                myTile = mono.GetComponentInParent<HexTile>();
            }
         
            return;
        }
        
        EditTrap(); 
    }

    private void EditTrap()
    {
        if (editTriggerRate)
        {
            megaTrap.triggerRate = triggerRate;
        }

        if (editDebuffDuration)
        {
            debuffer.debuffDuration = debuffDuration;
        }

        if (editMultiPerHit)
        {
            debuffer.multiPerHit = multiPerHit;
        }

        if (editStun)
        {
            debuffer.stunEnemies = stunEnemies;
            debuffer.stunDuration = stunDuration;
            debuffer.multiThreshold = multiThreshold;
        }

        if (editGeneration)
        {
            debuffer.generateSporeOnEnemyDeath = generateSporeOnDeath;
        }

        if (editAnimationSpeed)
        {
            megaTrap.GetComponent<Animator>().SetFloat("General Speed", animSpeed); //name is slightly dumb bc general
        }
    }

    private void CheckForTrap()
    {
        // The subscription stays until the tile becomes elemental. From then on it is removed
        // whatever the element is, so a non-Wind element ends the wait without any edits.
        if (!myTile.terrainData.isElemental)
            return;
            
        HellementCreationHandler.I.onConfirmSelection -= CheckForTrap;

        if (myTile.terrainData.elementType != ElementType.Wind)
            return;
        // The lookup is repeated because the components were missing when HandleTowerMod ran; it
        // uses the upgradeHandler cached there.
        GetReferences();
        EditTrap();
    }

    private void GetReferences()
    {
        megaTrap = upgradeHandler.GetComponentInChildren<MegaTrap>();
        debuffer = upgradeHandler.GetComponentInChildren<MegaTrapDebuffer>();
    }

    private void CheckIfSold(HexTile tileSold)
    {
        // The wait ends only when this tower's own tile is sold.
        if (tileSold != myTile)
            return;

        TowerSeller.I.onSellGetTile -= CheckIfSold;
        HellementCreationHandler.I.onConfirmSelection -= CheckForTrap;
    }

    private void OnDestroy()
    {
        
    }
}
