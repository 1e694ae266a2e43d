using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Attack Speed Per Nearby Trap")]
public class AttackSpeedPerNearbyTrap : AttackSpeedModifier, IUniqueModifier, IInitializedMod
{
    public float spdPerTrap;
    public float spdPerMega;
    AttackSpeedGroup spdGroup;
    RangeHandler ranHandler;
    RangeGroup ranGroup;

    /// <summary>
    /// THE RANGE THAT GOES INTO THOSE CALCULATIONS SHOULD BE THE *BASE* RANGE
    /// </summary>
    /// <param name="parentUpgradeHandler"></param>
    public void InitializeMod(UpgradeHandler parentUpgradeHandler) //Initializes the mod with all relevant refs - MAKE SURE TO DO THIS AFTER MOD CREATION!
    {
        spdGroup = parentUpgradeHandler.attackSpeedGroup;

        ranHandler = parentUpgradeHandler.GetComponent<RangeHandler>();
        ranGroup = parentUpgradeHandler.rangeGroup;

        // Recalculated whenever the trap layout or this tower's range changes, and once straight
        // away.
        TrapTileTracker.I.onRecalculate += RecalculateMod;
        ranGroup.onModifierChange += RecalculateMod;

        RecalculateMod();
    }

    private void RecalculateMod()
    {
        float value = 0;

        var tilesInRange = ranHandler.tilesInRange;
        for (int i = 0; i < tilesInRange.Count; i++)
        {
            if (TrapTileTracker.I.trapTiles.Contains(tilesInRange[i]))
            {
                value += spdPerTrap;
            }

            if (TrapTileTracker.I.megaTrapTiles.Contains(tilesInRange[i]))
            {
                value += spdPerMega;
            }
        }

        // The whole bonus is written into multiplier, replacing the previous value rather than
        // adding to it.
        multiplier = value; //Set multiplier equal to found value
        spdGroup.RecalculateValue(); //Recalculate the value
    }

    private void OnDestroy()
    {
        TrapTileTracker.I.onRecalculate -= RecalculateMod;
        ranGroup.onModifierChange -= RecalculateMod;
    }
}
