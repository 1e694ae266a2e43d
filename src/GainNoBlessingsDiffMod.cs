/*
 * Modifier that replaces the blessings granted per stage with its own value, and it reruns on a
 * loaded save. ApplyDifficulty also writes blessingsPerStage, so this must run after it or be
 * overwritten.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/Gain No Blessings")]
public class GainNoBlessingsDiffMod : DifficultyModifier
{
  public int newBlessingsPerStage;
  public override bool ReappliesOnLoadedSave
  {
    get { return true; }
  }

  public override int CompletionIndex
  {
    get { return 2; }
  }

  public override string modLabelLoc
  {
    get { return "DIFFICULTYMODS.SCARCITY.LABEL"; }
  }

  public override string modDescLoc
  {
    get { return "DIFFICULTYMODS.SCARCITY.DESC"; }
  }

  public override void ApplyModifier()
  {
    TileBlesser.I.blessingsPerStage = newBlessingsPerStage;
  }
}
