/*
 * Modifier that switches EquilibriumManager into equilibrium mode, which limits each tower type to
 * one placement per element. It reruns on a loaded save.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/Equilibrium")]
public class HellementBonusLimitDiffMod : DifficultyModifier
{
  public override bool ReappliesOnLoadedSave { get { return true; } }

  public override int CompletionIndex
  {
    get { return 6; }
  }

  public override string modLabelLoc
  {
    get { return "DIFFICULTYMODS.EQUILIBRIUM.LABEL"; }
  }

  public override string modDescLoc
  {
    get { return "DIFFICULTYMODS.EQUILIBRIUM.DESC"; }
  }

  public override void ApplyModifier()
  {
    EquilibriumManager.I.BeginEquilibriumMode();
  }
}
