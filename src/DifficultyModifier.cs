/*
 * Base asset for a difficulty modifier. It carries display data, the unlock level, localization
 * keys, an apply hook, whether it reruns on a loaded save, and a completion index.
 */
using UnityEngine;

public abstract class DifficultyModifier : ScriptableObject
{
  public Sprite modSprite;
  public string modLabel;
  [TextArea]
  public string modDesc;
  public int levelUnlockedAt;
  public abstract string modLabelLoc { get; }
  public abstract string modDescLoc { get; }
  public abstract void ApplyModifier();

  public abstract bool ReappliesOnLoadedSave { get; }
  public abstract int CompletionIndex { get; }
}
