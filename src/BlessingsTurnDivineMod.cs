/*
 * Difficulty modifier asset that sets the static DifficultyManager.setBlessingsDivine flag when
 * applied; it reports that it reapplies on loaded saves, so a grouping asset's ApplyReloaded sets
 * the flag again.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/Blessings Turn Divine")]
public class BlessingsTurnDivineMod : DifficultyModifier
{
    public override bool ReappliesOnLoadedSave => true;

    public override int CompletionIndex => 4;

    public override string modLabelLoc => "DIFFICULTYMODS.DIVINEPRESENCE.LABEL";

    public override string modDescLoc => "DIFFICULTYMODS.DIVINEPRESENCE.DESC";

    public override void ApplyModifier()
    {
        DifficultyManager.setBlessingsDivine = true;
    }
}
