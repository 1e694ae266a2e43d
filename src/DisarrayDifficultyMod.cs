/*
 * Modifier that loads the current level's disarray map and then the disarray terrain. It does not
 * rerun on a loaded save, and DifficultyManager.IsInDisarray looks for it among the recorded
 * modifiers.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/Disarray")]
public class DisarrayDifficultyMod : DifficultyModifier
{
  public override bool ReappliesOnLoadedSave { get { return false; } }

  public override int CompletionIndex
  {
    get { return 5; }
  }

  public override string modLabelLoc
  {
    get { return "DIFFICULTYMODS.DISARRAY.LABEL"; }
  }

  public override string modDescLoc
  {
    get { return "DIFFICULTYMODS.DISARRAY.DESC"; }
  }

  public override void ApplyModifier()
  {
    var disarrayMap = CheckpointLoader.I.levelLoader.currentLevel.disarrayMap;
    CheckpointLoader.I.levelLoader.LoadMap(disarrayMap);
    CheckpointLoader.I.levelLoader.LoadDisarrayTerrain();

  }
}
