/*
 * Asset holding one difficulty's numbers. DifficultyManager copies them into game systems when the
 * difficulty is applied, and the difficulty type decides whether the panel offers modifiers.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "New Difficulty Settings", menuName = "Difficulty/Settings")]
public class DifficultySettings : ScriptableObject
{
  public DifficultyType difficultyType;
  public int lives;
  public int startingSouls;
  public float upgradeCostMulti;
  public int startingBlessings;
  public int blessingsPerStage;
  public float monsterHealthMulti;
  public float monsterSpeedMulti;
  public EliteHealthModifier baseEliteHealthMod;
  public int minArmoredDamage;
  public float regenTickRate;
  public float scoreMultiplier;
}
