/*
 * Declares the game's shared enums for targeting, tower kinds, hex layout, map shapes, end states,
 * difficulty, upgrade paths, effects, elements, attack speed, cooldowns, spawning and endless
 * waves. Every member has an explicit integer, so a stored value keeps its meaning even if members
 * are later reordered.
 */
using UnityEngine;

[System.Serializable] public enum MovementTargeting { Any = 0, Air = 1, Ground = 2};

public enum TowerType { Forest = 0, Explosive = 1, Sniper = 2, Gatling = 3, Curse = 4, Divine = 5, Mushroom = 6, Cyclone = 7, Laser = 8, Misc = 9 };

[System.Serializable] public enum HexOrientation { Pointy = 0, Flat = 1 }

[System.Serializable] public enum MapShape { Rectangle = 0, Hexagon = 1, Parrallelogram = 2, Triangle = 3 };

public enum EndGameState { Victory = 0, Defeat = 1, Tutorial = 2 }

public enum DifficultyType { Imp = 0, Marauder = 1, Baron = 2, Diablo = 3 }

public enum UpgradeDirection { Left = 0, Middle = 1, Right = 2 }

/// <summary>
/// The values run from 0 to 16 with no gaps, so a new effect needs the next unused number.
/// </summary>
public enum EffectToApply { Slow = 0, Stun = 1, ClusterBombBurnDamage = 2, PauseElementalEffects = 3, BounceOnDeath = 4, AnyCanTarget = 5, Knockup = 6, Curse = 7, HalvedRegen = 8, Bleed = 9, CursedIncreasedDamage = 10, CursedTitanIncDmg = 11, CursedHalvedArmor = 12, CursedSoulValue = 13, CursedSoulValueExtra = 14, CursedMeterBonus = 15, CorruptedBlood = 16};

public enum CurseEffects { AnyCanTarget = 0, NegArmorDamageIncEffect = 1, NegRegenDotEffect = 2 };

/// <summary>
/// Used per tile by MapData.elementTypes.
/// </summary>
public enum ElementType { Fire = 0, Lightning = 1, Wind = 2 }

public enum HellementSelectionType { Random = 0, Any = 1, NonBlessed = 2 }

public enum AttackSpeedMultiType { Additive = 0, Multiplier = 1 };

public enum AttackSpeedType { Flat = 0, Multiplier = 1 }

public enum ButtonTypes { NotDefined = 0, Previous = 1, Next = 2 }

public enum AbilityCooldownType { Attacks = 0, Timed = 1 };

/// <summary>
/// Used per tile by MapData.spawnTypes, alongside the spawnPoints flags.
/// </summary>
public enum SpawnType { All = 0, Ground = 1, Flier = 2 };

public enum EndlessWaveType { Basic = 0, Breach = 1, FlierOnly = 2, GroundOnly = 3 };

public enum EndlessPackDensity { Low = 0, Mid = 1, High = 2, Blank = 3 };
