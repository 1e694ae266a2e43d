/*
 * Modifier that sets lives to one. ApplyDifficultyClean sets lives from the settings, so this must
 * run after it to hold. ApplySavedDifficultyModifiers skips it on a loaded save.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/Fragile")]
public class FragileDifficultyMod : DifficultyModifier
{

  public override bool ReappliesOnLoadedSave { get { return false; } }

  public override int CompletionIndex
  { 
    get { return 0; }
  }

  public override string modLabelLoc
  {
    get { return "DIFFICULTYMODS.FRAGILE.LABEL"; }
  }

  public override string modDescLoc
  {
    get { return "DIFFICULTYMODS.FRAGILE.DESC"; }
  }

  public override void ApplyModifier()
  {
    LifeTracker.I.SetTo(1);
  }
}
