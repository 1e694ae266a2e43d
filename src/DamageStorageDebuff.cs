/*
 * Curse debuff that registers each affected enemy with BaneManager, using a stored percentage and
 * the owning tower's damage tracker. If enabled, it also enters elite enemies into continuous
 * damage. The percentage is scaled by curse effectiveness, always starting from its first-seen
 * default.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Store Damage Taken Debuff")]
public class DamageStorageDebuff : Debuff, IDamageTracker, IScaledDebuff, IInitializedMod
{
    public VFX liveVfx;
    public VFX deathVfx;
    public VFX aoeHitVfx;

    [Header("Settings")]
    public float storedPercentage;
    public float aoeRadius;

    public bool continuousEliteDamage;
    public float eliteDamageInterval;

    public Dictionary<Enemy, int> trackerDict = new Dictionary<Enemy, int>();
    private List<Enemy> eliteList = new List<Enemy>();

    private List<Enemy> enemies = new List<Enemy>();
    private WaitForFixedUpdate waitTime = new WaitForFixedUpdate();

    private TowerDamageTracker towerDamageTracker;

    public override void ApplyBuff(Enemy e)
    {
        // towerDamageTracker is set by InitializeMod, which CurseApplier.AddDebuff calls before
        // the debuff is stored.
        BaneManager.I.AddCurse(e, storedPercentage, towerDamageTracker);

        if (continuousEliteDamage && e.stats.isElite)
        {
            BaneManager.I.AddToContDamage(e);
        }
    }

    public override void RemoveBuff(Enemy e)
    {
        BaneManager.I.RemoveCurse(e, storedPercentage);
        // Removal from continuous damage is requested even for enemies that are not elite.
        BaneManager.I.RemoveFromContDamage(e);
    }

    public void TrackDamage(Enemy e, int dmg)
    {
        // e must already be a key, because += reads the existing total before writing.
        trackerDict[e] += dmg;
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        towerDamageTracker = parentUpgradeHandler.damageTracker;
    }

    #region Scale Values
    public bool DefaultsAreSet { get; set; }
    private float defaultPercent;

    public void ScaleDebuff(float effectiveness)
    {
        // Resetting first stops repeated scaling from compounding. A default of 0.2 scaled by 1.5
        // gives 0.3; scaled next by 2 it gives 0.4, not 0.6.
        Reset();
        storedPercentage *= effectiveness;
    }

    public void Reset()
    {
        if (!DefaultsAreSet)
            GetDefaultValues();

        storedPercentage = defaultPercent;
    }

    public void GetDefaultValues()
    {
        // Captured once, on the first Reset, from whatever value storedPercentage holds at that
        // moment.
        defaultPercent = storedPercentage;
        DefaultsAreSet = true;
    }
    #endregion
}
