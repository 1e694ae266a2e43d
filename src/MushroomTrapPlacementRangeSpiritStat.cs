/*
 * Shows the mushroom trap handler's trapRange, either in its own long sentence or through the
 * shared range text that RangeSpiritStat also uses.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Mushroom/Trap Placement Range")]
public class MushroomTrapPlacementRangeSpiritStat : SpiritStat
{
    MushroomTrapHandler trapHandler;
    public override string GetStatValueLong()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.MUSHROOM.TRAPPLACEMENTRANGELONG"), trapHandler.trapRange);
    }

    public override string GetStatValueShort()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.RANGE"), trapHandler.trapRange);
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        // The trap handler is reached through the mushroom upgrade handler on the modules' object.
        trapHandler = modules.GetComponent<MushroomUpgradeHandler>().trapHandler;
    }
}
