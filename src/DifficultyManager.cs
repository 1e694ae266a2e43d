/*
 * Singleton that copies the selected difficulty settings into static multipliers and other game
 * systems, and that applies and records difficulty modifiers. ApplyDifficultyClean also resets
 * lives, souls and blessings first; ApplyDifficulty alone leaves them. A modifier list is applied
 * either fresh, where every modifier runs, or from a save, where all are recorded but only those
 * that reapply on load run. Listeners are told after each pass.
 */
using System;
using System.Collections.Generic;
using CerberusPub;
using UnityEngine;
using Random = UnityEngine.Random;

public class DifficultyManager : MonoBehaviour
{
  public DifficultySettings selectedSettings;

  public List<DifficultyModifier> selectedDifficultyMods;

  public static float soulCostMulti;
  public static float monsterHpMulti;
  public static float monsterSpeedMulti;
  public static bool setUnsellable;
  public static bool setBlessingsDivine;

  public bool initializeClean;
  public bool initializeDirty;

  private DiffModIconManager iconManager;
  public static DifficultyManager I;
  public event Action onDifficultyApplied;
  public List<DifficultyModifier> testList;
  
  private void Awake()
  {
    // A second instance destroys its own game object and the first stays in I.
    if (I != null)
    {
      Destroy(gameObject);
      return;
    }

    I = this;
  }

  private void Start()
  {
    // Only debug builds apply the difficulty at start and mark the game as in progress.
    if (Debug.isDebugBuild)
    {
      ApplyDifficulty();
      GameEndHandler.I.SetGameInProgress();
    }
    // The icon manager must sit on this same object, because both modifier-applying methods use
    // it.
    iconManager = GetComponent<DiffModIconManager>();
  }

  public void ApplyDifficulty()
  {
    TileBlesser.I.blessingsPerStage = selectedSettings.blessingsPerStage;
    soulCostMulti = selectedSettings.upgradeCostMulti;
    monsterHpMulti = selectedSettings.monsterHealthMulti;
    monsterSpeedMulti = selectedSettings.monsterSpeedMulti;
    // Both flags are reset here, so any modifier that sets them must run after ApplyDifficulty.
    setUnsellable = false;
    setBlessingsDivine = false;
    EliteScaler.I.baseHealthMod = selectedSettings.baseEliteHealthMod;
    ArmorHandler.SetMinimumDamage(selectedSettings.minArmoredDamage);
    RegenHandler.SetTickRate(selectedSettings.regenTickRate);
    onDifficultyApplied?.Invoke();
  }

  public void ApplyDifficultyClean()
  {
    LifeTracker.I.SetTo(selectedSettings.lives);
    ResourceManager.I.souls.SetTo(selectedSettings.startingSouls);
    TileBlesser.I.SetBlessingCt(selectedSettings.startingBlessings);
    ApplyDifficulty();
  }

  public event Action onModsApplied;

  public void ApplyDifficultyModifier(List<DifficultyModifier> mods)
  {
    // Clears the record before filling it, so mods must not be selectedDifficultyMods itself;
    // otherwise the loop would find the list empty.
    selectedDifficultyMods.Clear();
    for (int i = 0; i < mods.Count; i++)
    {
      mods[i].ApplyModifier();
      selectedDifficultyMods.Add(mods[i]);
    }
    iconManager.SetIcons(mods);
    onModsApplied?.Invoke();
  }

  public void ApplySavedDifficultyModifiers(List<DifficultyModifier> mods)
  {
    selectedDifficultyMods.Clear();
    for (int i = 0; i < mods.Count; i++)
    {
      selectedDifficultyMods.Add(mods[i]);
      // The modifier is always recorded, but it only runs on a loaded save when it reapplies on
      // load.
      if (mods[i].ReappliesOnLoadedSave)
      {
        mods[i].ApplyModifier();
      }
    }
    iconManager.SetIcons(mods);
    onModsApplied?.Invoke();
  }

  public void TestApplyMod()
  {
    ApplyDifficultyModifier(testList);
  }
  
  /// <summary>
  /// Reruns every recorded modifier, whatever its ReappliesOnLoadedSave value.
  /// </summary>
  public void ReapplyDifficultyMods()
  {
    for (int i = 0; i < selectedDifficultyMods.Count; i++)
    {
      selectedDifficultyMods[i].ApplyModifier();
    }
  }

  public bool IsInDisarray()
  {
    for (int i = 0; i < selectedDifficultyMods.Count; i++)
    {
      // True as soon as any recorded modifier is a disarray modifier.
      if (selectedDifficultyMods[i] is DisarrayDifficultyMod)
        return true;
    }

    return false;
  }

}
