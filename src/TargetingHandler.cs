/*
 * Chooses a tower's targets from a list of enemies in range. GetTargetFrom filters the list in
 * place by flier rules, exclusion conditionals and death or spawn state, then lets the selected
 * TargetingMode pick up to targetCount enemies. Modes are cloned at Start so each handler owns its
 * own. Modifiers added or removed at runtime go to the count group, the mode list, the air
 * targeting list or the fliers-only flag. Child handlers registered as clonedTargeters follow this
 * one's mode cycling, movement cycling and air targeting changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetingHandler : MonoBehaviour
{
    public int targetCount;
    public int modeIndex;
    public List<TargetingMode> modes;
    /// <summary>
    /// Unlike ConditionalRangeHandler's conditionals, an enemy that meets any of these is removed.
    /// </summary>
    public List<Conditional> conditionals;
    /// <summary>
    /// An enemy that meets any of these conditionals survives the flier and runner filters.
    /// </summary>
    public List<Conditional> fullyAllowed;
    public List<ModifyAirTargeting> airTargetingMods;
    /// <summary>
    /// Recomputed from airTargetingMods at Start and on every air modifier change, so the
    /// serialized value is overwritten.
    /// </summary>
    public bool canTargetFliers;
    public bool onlyTargetsFliers;
    public bool modeIsLocked = false;
    public MovementTargeting movementTargetType;
    [SerializeField] public TargetCountGroup countGroup;
    public int moveTargetIndex = 0;
    public event System.Action onModeCycled;
    public bool addThisToParentTargeter = false;
    public List<TargetingHandler> clonedTargeters;

    #region Unity Methods
    private void Awake() // (unity method)
    {
        // Falls back to a TargetCountGroup on the same object before Start subscribes to it.
        if (countGroup == null)
        {
            countGroup = GetComponent<TargetCountGroup>();
        }
    }
    protected virtual void Start()
    {
        
        // Keeps targetCount equal to countGroup.finalValue whenever a modifier is added or
        // removed.
        countGroup.onModifierChange += GetTargetCount;
        countGroup.onRemoveMod += GetTargetCount;
        GetTargetCount();
        CreateTargetingInstances();
        CheckFlierTargetability();
        if (addThisToParentTargeter)
        {
            AddToParentTargeter();
        }
    }
    #endregion Unity Methods

    #region Getting Target
    void GetTargetCount()
    {
        targetCount = countGroup.finalValue;
    }
    /// <summary>
    /// Mutates the caller's list, so removed enemies are gone from it after the call.
    /// onlyTargetsFliers takes precedence, and canTargetFliers is ignored while it is set.
    /// </summary>
    public virtual List<Enemy> GetTargetFrom(List<Enemy> enemiesInRange)
    { // give this tower a list of enemies an it gives you back who to target
        if (onlyTargetsFliers)
        {
            RemoveRunners(enemiesInRange);
        }
        else if (!canTargetFliers)
        {
            RemoveFliers(enemiesInRange);
        }
        RemoveConditionals(enemiesInRange);
        RemoveDead(enemiesInRange);
        return modes[modeIndex].GetTargets(enemiesInRange, targetCount, movementTargetType); // (GetTargets is defined in TargetingMode).
    }
    /// <summary>
    /// Applies the same filtering as GetTargetFrom but returns every survivor, without the mode or
    /// targetCount.
    /// </summary>
    public List<Enemy> GetAllValidTargets(List<Enemy> enemiesInRange)
    {
        if (onlyTargetsFliers)
        {
            RemoveRunners(enemiesInRange);
        }
        else if (!canTargetFliers)
        {
            RemoveFliers(enemiesInRange);
        }
        RemoveConditionals(enemiesInRange);
        RemoveDead(enemiesInRange);
        return enemiesInRange;
    }
    public void RemoveFliers(List<Enemy> enemiesInRange)
    {
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            // A flier is kept if it has anyCanTarget set or meets a fullyAllowed conditional.
            // Ground enemies pass untouched.
            if (!enemiesInRange[i].anyCanTarget && enemiesInRange[i].movement.isFlier)
            {
                var check = false;
                for (int j = 0; j < fullyAllowed.Count; j++)
                {
                    if (fullyAllowed[j].ConditionFulfilled(enemiesInRange[i]))
                    {
                        check = true;
                        break;
                    }
                }
                if (!check)
                {
                    enemiesInRange.Remove(enemiesInRange[i]);
                    i--;
                }
            }
        }
    }
    public void RemoveRunners(List<Enemy> enemiesInRange)
    {
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            // Ground enemies are dropped unless a fullyAllowed conditional holds, and anyCanTarget
            // is not consulted here.
            if (!enemiesInRange[i].movement.isFlier)
            {
                var check = false;
                for (int j = 0; j < fullyAllowed.Count; j++)
                {
                    if (fullyAllowed[j].ConditionFulfilled(enemiesInRange[i]))
                    {
                        check = true;
                        break;
                    }
                }
                if (!check)
                {
                    enemiesInRange.Remove(enemiesInRange[i]);
                    i--;
                }
            }
        }
    }
    public void RemoveConditionals(List<Enemy> enemies)
    {
        for (int i = 0; i < conditionals.Count; i++)
        {
            for (int j = 0; j < enemies.Count; j++)
            {
                if (conditionals[i].ConditionFulfilled(enemies[j]))
                {
                    enemies.Remove(enemies[j]);
                    j--;
                }
            }
        }
    }
    public void RemoveDead(List<Enemy> enemies)
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            // Enemies that have not spawned yet are filtered out just like dead ones.
            if (enemies[i].health.isDead || !enemies[i].movement.spawned)
            {
                enemies.Remove(enemies[i]);
                i--;
            }
        }
    }
    #endregion
    #region Targeting Modes
    private void CreateTargetingInstances()
    {
        for (int i = 0; i < modes.Count; i++)
        {
            // Each entry is replaced by a clone, so any state a mode holds belongs to this handler
            // rather than to the shared asset.
            modes[i] = Instantiate(modes[i]);
        }
    }
    public void CycleMode(int i)
    {
        if (modeIsLocked)
            return;
        modeIndex += i;

        // Wraps at both ends: with three modes, index 2 plus 1 becomes 0, and index 0 minus 1
        // becomes 2.
        if (modeIndex >= modes.Count)
            modeIndex = 0;
        else if (modeIndex < 0)
            modeIndex = modes.Count - 1;
        if (clonedTargeters != null)
        {
            for (int j = 0; j < clonedTargeters.Count; j++)
            {
                // Clones receive the same step and apply their own lock and wrap, so they stay in
                // step only while their locks and mode counts match.
                clonedTargeters[j].CycleMode(i);
            }
        }
        if (onModeCycled != null)
        {
            onModeCycled();
        }

    }
    public void CycleMovementTargeting(int i)
    {
        if (modeIsLocked)
        {
            return;
        }
        moveTargetIndex += i;
        // The enum's name count sets the wrap point, and the cast assumes its values run from 0
        // upward without gaps.
        var moveTargetCt = System.Enum.GetNames(typeof(MovementTargeting)).Length;
        if (moveTargetIndex >= moveTargetCt)
            moveTargetIndex = 0;
        else if (moveTargetIndex < 0)
        {
            moveTargetIndex = moveTargetCt - 1;
        }
        movementTargetType = (MovementTargeting)moveTargetIndex;
        if(clonedTargeters != null)
        {
            for (int j = 0; j < clonedTargeters.Count; j++)
            {
                clonedTargeters[j].CycleMovementTargeting(i);
            }
        }
    }
    public void AddModifier(Modifier mod)
    {
        if (mod is TargetCountModifier)
        {
            countGroup.AddModifier(mod);
        }
        else if (mod is TargetingMode)
        {
            // Each added mode is cloned; RemoveModifier matches either the instance passed in or
            // a clone made from that asset.
            var newMode = Instantiate(mod as TargetingMode);
            modes.Add(newMode);
        }
        else if (mod is ModifyAirTargeting)
        {
            airTargetingMods.Add(mod as ModifyAirTargeting);
            CheckFlierTargetability();
            // Each clone gets the same mod instance and recomputes its own canTargetFliers.
            for (int i = 0; i < clonedTargeters.Count; i++)
            {
                clonedTargeters[i].airTargetingMods.Add(mod as ModifyAirTargeting);
                clonedTargeters[i].CheckFlierTargetability();
            }
        }
        else if (mod is SetOnlyAirTargeting aTarg)
        {
            // The flag is copied from the asset, so a mod with spiritOnlyTargetsFliers false also
            // turns fliers-only off.
            onlyTargetsFliers = aTarg.spiritOnlyTargetsFliers;
        }
    }
    void CheckFlierTargetability()
    {
        for (int i = 0; i < airTargetingMods.Count; i++)
        {
            if (airTargetingMods[i].canTargetAir)
            {
                // One mod with canTargetAir is enough. With no mods, or none that grant it, fliers
                // cannot be targeted.
                canTargetFliers = true;
                return;
            }
        }
        canTargetFliers = false;
    }

    public void RemoveModifier(Modifier mod)
    {
        if (mod is TargetCountModifier)
        {
            countGroup.RemoveModifier(mod);
        }
        else if (mod is TargetingMode)
        {
            var modeToRemove = (TargetingMode)mod;
            if (!modes.Contains(modeToRemove))
            {
                // A clone's targeter copies the shared list's modes again, adding another suffix.
                modeToRemove = modes.Find(m => m != null && m.name.StartsWith(mod.name + "(Clone)"));
            }
            if (modeToRemove != null)
            {
                modes.Remove(modeToRemove);
                // With three modes at index 2, removing one leaves two and resets the index to 0.
                if (modeIndex >= modes.Count)
                    modeIndex = 0;
                // Cloned targeters share this modes list.
                if (clonedTargeters != null)
                {
                    for (int j = 0; j < clonedTargeters.Count; j++)
                    {
                        if (clonedTargeters[j].modeIndex >= modes.Count)
                            clonedTargeters[j].modeIndex = 0;
                    }
                }
            }
        }
        else if (mod is ModifyAirTargeting)
        {
            airTargetingMods.Remove(mod as ModifyAirTargeting);
            CheckFlierTargetability();
            for (int j = 0; j < clonedTargeters.Count; j++)
            {
                clonedTargeters[j].airTargetingMods.Remove(mod as ModifyAirTargeting);
                clonedTargeters[j].CheckFlierTargetability();
            }
        }
        else if (mod is SetOnlyAirTargeting)
        {
            // Removal clears fliers-only no matter what the removed mod had set.
            onlyTargetsFliers = false;
        }
    }
    #endregion Targeting Modes
    #region For Controllers
    void AddToParentTargeter()
    {
        // Searching from the parent keeps GetComponentInParent from returning this handler itself,
        // so the object must have a parent.
        var targeter = transform.parent.GetComponentInParent<TargetingHandler>();
        if (targeter == null)
        {
            return;
        }
        targeter.clonedTargeters.Add(this);
        
    }
    public bool WillAlwaysShowGrounTargeting()
    {
        // Ground targeting display depends only on whether DeathCloudManager reports a death
        // cloud.
        return DeathCloudManager.I.IsThereADeathCloud();
    }
    #endregion
    private void OnDestroy()
    {
        countGroup.onModifierChange -= GetTargetCount;
    }
}
