/*
 * Difficulty modifier asset that registers each listed EliteModifier with the EliteScaler
 * singleton, in list order. It reports ReappliesOnLoadedSave as false, so a grouping asset's
 * ApplyReloaded skips it.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/Bonus Elite Mods")]
public class BonusEliteModsDiffMod : DifficultyModifier
{
    public List<EliteModifier> mods;

    public override bool ReappliesOnLoadedSave => false;

    public override int CompletionIndex => 3;

    public override string modLabelLoc => "DIFFICULTYMODS.TITANS.LABEL";

    public override string modDescLoc => "DIFFICULTYMODS.TITANS.DESC";

    public override void ApplyModifier()
    {
        for(int i = 0; i < mods.Count; i++)
        {
            // Applying this modifier twice calls AddNewMod again for every entry.
            EliteScaler.I.AddNewMod(mods[i]);
        }
    }
}
