/*
 * Modifier that sets DifficultyManager's unsellable flag and clears the sellable flag on every
 * BuildingTile in the scene when it runs. It reruns on a loaded save.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Modifiers/No Selling")]
public class NoSellingDifficultyMod : DifficultyModifier
{
  public override bool ReappliesOnLoadedSave
  {
    get { return true; }
  }

  public override int CompletionIndex
  {
    get { return 1; }
  }

  public override string modLabelLoc
  {
    get { return "DIFFICULTYMODS.PERSISTENCE.LABEL"; }
  }

  public override string modDescLoc
  {
    get { return "DIFFICULTYMODS.PERSISTENCE.DESC"; }
  }

  public override void ApplyModifier()
  {
    // ApplyDifficulty resets this flag, so the modifier must run after it.
    DifficultyManager.setUnsellable = true;
    // Only tiles that exist at this moment are changed directly.
    var tiles = FindObjectsOfType<BuildingTile>();
    for (int i = 0; i < tiles.Length; i++)
    {
      tiles[i].sellable = false;
    }
  }
}
