/*
 * Declares the contracts shared by the game's tiles, towers, enemies, input and upgrades. A
 * building tile combines the tile-type and buyable contracts with resale value and an upgrade
 * handler. Spawn tiles expose their spawner, enemy path and path drawer. Input states take enter,
 * hover, click and exit calls on hex tiles. Buffs, damage trackers, movement effects, restricted
 * values and scaled debuffs work on Enemy instances, while modifier interfaces apply, initialize
 * or remove upgrades. ITracked pairs a count with a change event.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IClickable { void onClickAction(); }

public interface IBuildingTile : ITileType, IBuyableTile { float ResaleValue{get;} UpgradeHandler UpgradeHandler{get;} int GetResaleValue(); }

public interface ISpawnTile : ITileType { EnemySpawner Spawner{get;} EnemyPath EnemyPath{get;} PathDrawer PathDrawer{get;} }

public interface IInputState { void EnterState(); void HoverEnterAction(HexTile tile); void HoverExitAction(HexTile tile); void ClickAction(HexTile tile); void ExitState(); }

public interface IBuff { bool IsPermanent { get; } float Duration { get; } void ApplyBuff(Enemy e); void RemoveBuff(); }

public interface IDamageTracker { void TrackDamage(Enemy e, int dmg); }

public interface IGameMenuItem { void SelectLevel(); void FinalizeSelection(); void SelectLoadedGame(); }

public interface IUpgradeHandler { void ApplyModifier(Modifier mod); }

public interface IInitializedMod { void InitializeMod(UpgradeHandler parentUpgradeHandler); }

/// <summary>
/// Two overloads send a projectile either to a fixed point or to an enemy, and the animator
/// defaults to null in both.
/// </summary>
public interface IProjectileMovement { void SetDestination(Vector3 targetPos, AttackAnimator animator = null); void SetDestination(Enemy target, AttackAnimator animator = null); }

public interface IRestrictedFloat { float EvalutateEnemy(Enemy e); }

public interface IRestrictedInt { int EvaluateEnemy(Enemy e); }

public interface IMovementEffect { void HandleEntrace(Enemy enemy); void HandleExit(Enemy enemy); void PlayEntrance(); }

public interface IResettable { void Reset(); }

public interface IScaledDebuff { void ScaleDebuff(float effectiveness); void Reset(); void GetDefaultValues(); bool DefaultsAreSet{get; set;} }

public interface IReplacementAfterEffect { AfterEffectModifier ModToReplace{get;} }

public interface IScaledEliteMod { void ScaleModToStage(); }

public interface IPermanentEnemyMod { void ApplyPermanently(); }

public interface IRemoveableTowerMod { void RemoveModifier(MonoBehaviour mono); }

public interface ITowerStatusSaver { TowerStatus GetStatus(); void SetStatus(TowerStatus status); }

public interface ITracked{ [SerializeField] int Count { get; set; } event System.Action OnChange; }
