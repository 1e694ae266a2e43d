/*
 * A clone of a spirit tower that stands on its own hex tile and attacks with its own set of tower
 * modules. InitializeClone builds a child object holding new range, targeting, projectile, attack
 * and rotator components copied from the main tower. It then rewires any laser effect in the
 * clone's children and registers with the SpiritCloneHandler. MoveTo frees the old tile, marks the
 * new tile with the main tower's BuildingTile and recalculates range. Many copied fields are
 * shared references, such as the range group, attack speed group and projectile mod list, so
 * changes to them on the main tower reach the clone too.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpiritClone : MonoBehaviour
{
    public SpiritCloneHandler myCloneHandler;
    public UpgradeHandler mainUpgradeHandler;
    public BuildingTile mainBuildingTile;
    public HexTile myTile;

    //modules
    AttackHandler atk;
    RangeHandler range;
    TargetingHandler tar;
    ProjectileHandler proj;

    public void InitializeClone()
    {
        CreateTowerModules();
        myCloneHandler.AddNewClone(this);
    }
    public event System.Action onMove;
    public void MoveTo(HexTile tile)
    {
        // On the first move myTile is still null, so there is no old tile to free.
        if(myTile != null)
        {
            myTile.buildingTile = null;
        }
        
        myTile = tile;
        transform.position = tile.transform.position;
        // The tile points at the main tower's BuildingTile, so the clone's tile reports the main
        // spirit as its building.
        myTile.buildingTile = mainBuildingTile;

        // range is still null on the first move, because the creator calls MoveTo before
        // InitializeClone. In that case the new RangeHandler builds its tiles in its own Start.
        if(range != null)
        {
            range.thisTile = myTile;
            range.SetTilesInRange();
        }
        onMove?.Invoke();
    }

    void CreateTowerModules()
    {
        // Instantiate copies the empty object as a child of the clone; the loose template is
        // destroyed at the end.
        GameObject empty = new GameObject();
        GameObject moduleObject = Instantiate(empty,transform);
        moduleObject.name = "Clone Tower Modules";

        CreateRangeHandler(moduleObject);
        CreateTargetingHandler(moduleObject);
        CreateProjectileHandler(moduleObject);
        CreateAttackHandler(moduleObject);
        CreateTowerRotator(moduleObject);
        // Runs after CreateAttackHandler so the new AttackHandler exists when the laser looks for
        // one.
        SetLaserVfxHandler();

        Destroy(empty);
    }

    void CreateAttackHandler(GameObject moduleObj)
    {
        
        var atkRef = mainUpgradeHandler.GetComponent<AttackHandler>();
        atk = moduleObj.AddComponent<AttackHandler>();
        atk.attackSpeedGroup = mainUpgradeHandler.attackSpeedGroup;
        atk.towerAudio = mainUpgradeHandler.towerAudio;
        atk.attackAnimator = atkRef.attackAnimator;
    }
    void CreateRangeHandler(GameObject moduleObj)
    {
        var rangeRef = mainUpgradeHandler.GetComponent<RangeHandler>();
        range = moduleObj.AddComponent<RangeHandler>();
        range.rangeGroup = mainUpgradeHandler.rangeGroup;
        range.listensForEnemyDeaths = rangeRef.listensForEnemyDeaths;
        
        // myTile is already set because MoveTo ran before InitializeClone.
        range.thisTile = myTile;
        
    }
    void CreateTargetingHandler(GameObject moduleObj)
    {
        var tarRef = mainUpgradeHandler.GetComponent<TargetingHandler>();
        tar = moduleObj.AddComponent<TargetingHandler>();
        tar.countGroup = tarRef.countGroup;
        tar.canTargetFliers = tarRef.canTargetFliers;
        tar.onlyTargetsFliers = tarRef.onlyTargetsFliers;
        // Modes, conditionals and count group are the main targeter's own objects.
        // airTargetingMods, by contrast, is replaced just below with a fresh list holding the same
        // entries, so later adds or removes on either list stay separate.
        tar.modes = tarRef.modes;
        tar.conditionals = tarRef.conditionals;
        tar.fullyAllowed = tarRef.fullyAllowed;
        tar.modeIndex = tarRef.modeIndex;
        tar.moveTargetIndex = tarRef.moveTargetIndex;
        tar.movementTargetType = tarRef.movementTargetType;
        tar.airTargetingMods = tarRef.airTargetingMods;

        tar.airTargetingMods = new List<ModifyAirTargeting>();
        for (int i = 0; i < tarRef.airTargetingMods.Count; i++)
        {
            tar.airTargetingMods.Add(tarRef.airTargetingMods[i]);
        }

        // The main targeter keeps a list of its clone targeters.
        tarRef.clonedTargeters.Add(tar);
    }

    void CreateProjectileHandler(GameObject moduleObj)
    {
        var projRef = mainUpgradeHandler.GetComponent<ProjectileHandler>();
        proj = moduleObj.AddComponent<ProjectileHandler>();
        // The clone's projectiles start from the clone's root transform.
        proj.projStarts = new List<Transform>();
        proj.projStarts.Add(transform);
        proj.projectilePf = projRef.projectilePf;
        proj.projSpeed = projRef.projSpeed;
        proj.bounceCount = projRef.bounceCount;
        proj.projIsPierce = projRef.projIsPierce;
        proj.bounceIsLocked = projRef.bounceIsLocked;
        proj.lockedBounceVal = projRef.lockedBounceVal;
        proj.rawBounceVal = projRef.rawBounceVal;
        proj.lockedBounceVal = projRef.lockedBounceVal;
        proj.rawBounceVal = projRef.rawBounceVal;
        proj.onHitHandler = projRef.onHitHandler;
        proj.aoeGroup = projRef.aoeGroup;
        proj.afterEffectGroup = projRef.afterEffectGroup;
        // This is the same list object as the main handler's, so mods added to the main tower also
        // apply to clone shots.
        proj.projectileMods = projRef.projectileMods;
        
    }
    void CreateTowerRotator(GameObject moduleObj)
    {
        var towerRotRef = mainUpgradeHandler.GetComponent<TowerRotator>();
        TowerRotator towerRot = moduleObj.AddComponent<TowerRotator>();
        // Relies on the hierarchy SpiritCloneCreator builds, where child 0 is the rotated object
        // and its first child is the model instance.
        towerRot.rotatedObj = transform.GetChild(0);
        towerRot.transformToInit = transform.GetChild(0).GetChild(0);
    }

    void SetLaserVfxHandler()
    {
        LaserVfxController vfx = GetComponentInChildren<LaserVfxController>();

        if (vfx == null)
        {
            return;
        }
        // The field is cleared and the same object is passed back through SetExtraHitObject.
        if (vfx.extraHitObj != null)
        {
            GameObject obj = vfx.extraHitObj.gameObject;
            vfx.extraHitObj = null;
            vfx.SetExtraHitObject(obj);
        }
        vfx.atkHandler = GetComponentInChildren<AttackHandler>();
        vfx.SetListeners();
    }

    private void OnDestroy()
    {
        // Frees the tile this clone occupied; myTile was set by MoveTo.
        myTile.buildingTile = null;
    }
}
