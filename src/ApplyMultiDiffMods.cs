/*
 * Groups several difficulty modifiers into one asset. ApplyModifier runs every listed modifier in
 * list order, while ApplyReloaded runs only those whose ReappliesOnLoadedSave is true, for use
 * when a save is loaded.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/Apply Multiple Mods")]
public class ApplyMultiDiffMods : DifficultyModifier
{
    public List<DifficultyModifier> mods;

    public override bool ReappliesOnLoadedSave => true;

    public override int CompletionIndex => 5;

    public override string modLabelLoc => "";

    public override string modDescLoc => "";

    public override void ApplyModifier()
    {
        for(int i = 0; i < mods.Count; i++)
        {
            mods[i].ApplyModifier();
        }
    }

    public void ApplyReloaded()
    {
        for (int i = 0; i < mods.Count; i++)
        {
            // Modifiers that report false are skipped here, so their effect is not applied a
            // second time after a load.
            if (mods[i].ReappliesOnLoadedSave)
            {
                mods[i].ApplyModifier();
            }
        }
    }
}
