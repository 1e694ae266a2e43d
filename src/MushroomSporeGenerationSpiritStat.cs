/*
 * Shows the mushroom's spore generation time. It uses secondsPerAttack of the spore generation
 * speed group held by the mushroom upgrade handler.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(fileName = "New Spirit Stat", menuName = "Spirit Stats/Mushroom/Spore Gen Rate")]
public class MushroomSporeGenerationSpiritStat : SpiritStat
{
    private AttackSpeedGroup genGroup;
    public override string GetStatValueLong()
    {
        // Slots 0 and 1 are line breaks and slot 2 holds the seconds. The short form instead puts
        // the seconds in slot 0 of the shared seconds text.
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.MUSHROOM.SPOREGEN.LONG"),
            System.Environment.NewLine,
            System.Environment.NewLine,
            genGroup.secondsPerAttack.ToString("N"));
    }

    public override string GetStatValueShort()
    {
        return string.Format(LocalizationManager.GetTranslation("SPIRITSTATS.SECONDSABBREV"), genGroup.secondsPerAttack.ToString("N"));
    }

    public override void InitializeReferences(UpgradeHandler modules)
    {
        genGroup = modules.GetComponent<MushroomUpgradeHandler>().sporeGenSpeedGroup;
    }
}
