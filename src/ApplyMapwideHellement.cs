/*
 * Tower upgrade that, during waves, repeatedly gives enemies anywhere on the map the fire,
 * lightning or wind effect chosen by elementType. HandleTowerMod starts a coroutine on the tower
 * that waits out interval, then lists the enemies not already carrying that element's effect. A
 * private copy of targetingMode picks up to targetCount of them, and each one gets a new effect
 * sized by the current tile tier. If the tower already holds a copy of this upgrade, that copy's
 * settings are overwritten and no new loop starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Apply Mapwide Debuff")]
public class ApplyMapwideHellement : TowerModifier, IUniqueModifier // (Angler Ding)(ScriptableObject)(copy)
{
    public ElementType elementType;
    public float interval;
    public int targetCount;
    public TargetingMode targetingMode;
    public VFX applyVfx;
    private Vector3 applyPos;
    private WaitForFixedUpdate wait = new WaitForFixedUpdate();
    private List<Enemy> enemyList = new List<Enemy>(); // (define enemyList)
    private TargetingMode myMode;
    public override void HandleTowerMod(MonoBehaviour mono) // (ScriptableObject method)
    { // apply mod
        var upgHandler = mono.GetComponent<UpgradeHandler>();
        if (FoundOldSettings(upgHandler))
            return;
        myMode = Instantiate(targetingMode); // no touchy shared collection
        applyPos = mono.transform.position;
        // The coroutine is owned by the tower's MonoBehaviour, so it ends when that object is
        // destroyed or deactivated.
        mono.StartCoroutine(HellementLoop()); // keep mod on

    }
    IEnumerator HellementLoop()
    { // count to interval
        while (true)
        {
            float f = 0;
            while (f < interval)
            {
                f += .02f;
                // Leaving the wave breaks the count, and the wait below holds until the next wave
                // starts. It then applies at once, so each wave opens with an application and the
                // interval restarts after it.
                if(!WaveManager.I.waveHasStarted)
                {
                    break;
                }
                yield return wait;
            }
            while(!WaveManager.I.waveHasStarted)
            {
                yield return null;
            }
            HandleApplication();
        }
    }
    private void HandleApplication()
    {
        if(!WaveManager.I.waveHasStarted)
        {
            return;
        }
        switch(elementType)
        {
            case ElementType.Fire:
                SetList<BurningEffect>();
                break;
            case ElementType.Lightning:
                SetList<ShockedEffect>();
                break;
            case ElementType.Wind:
                SetList<WindyEffect>();
                break;
            // Any other element type selects no effect and applies nothing.
            default: return;
        }
        // Only enemies without this element's effect are candidates, so an enemy that is already
        // burning is never refreshed by this upgrade.
        var enemies = myMode.GetTargets(enemyList, targetCount, MovementTargeting.Any);
        if (enemies.Count == 0)
            return;
        applyVfx.Play(applyPos, 0);
        for(int i = 0; i < enemies.Count; i++)
        {
            ApplyHellement(enemies[i]);
        }
    }
    void SetList<T>() where T : Effect
    {
        enemyList.Clear();
        var all = EnemyCollection.enemyCollection;
        for(int i = 0; i < all.Count; i++)
        {
            if (!all[i].effectTracker.IsEffectedBy<T>())
                enemyList.Add(all[i]);
        }
    }
    void ApplyHellement(Enemy enemy)
    {
        Effect effect = null;
        switch(elementType)
        {
            case ElementType.Fire:
                var fire = TileTierHandler.I.fireTiles[0];
                var fireTier = TileTierHandler.I.fireTier;
                // Strength comes from the first tile of each element at TileTierHandler's current
                // tier, so a higher tier strengthens later applications.
                effect = new BurningEffect(enemy, fire.burnTimes[fireTier], fire.incDamageValues[fireTier], fire.regenValues[fireTier]);
                break;
            case ElementType.Lightning:
                var lightning = TileTierHandler.I.lightningTiles[0];
                var lightningTier = TileTierHandler.I.lightningTier;
                effect = new ShockedEffect(enemy,lightning.shockTimes[lightningTier], lightning.stats[lightningTier]);
                break;
            case ElementType.Wind:
                var wind = TileTierHandler.I.windTiles[0];
                var windTier = TileTierHandler.I.windTier;
                // Wind speed reductions are stored as percentages, so a stored 30 becomes a 0.3
                // slow.
                effect = new WindyEffect(enemy,wind.effectTimes[windTier], wind.speedReductions[windTier] / 100f);
                break;
            default: return;
        }
        effect.isCountingDown = true;
        enemy.effectTracker.AddEffect(effect, true);
    }
    private bool FoundOldSettings(UpgradeHandler upgHandler)
    {
        var mods = upgHandler.towerModifiers;
        for (int i = 0; i < mods.Count; i++)
        {
            // The first earlier copy found takes the new interval, targetCount and applyVfx if one
            // is set. Its element and targeting mode stay as they were first applied.
            if (mods[i] is ApplyMapwideHellement mod) 
            {
                SetNewSettings(mod);
                return true;
            }
        }
        return false;
    }

    private void SetNewSettings(ApplyMapwideHellement mod)
    {
        mod.interval = interval;
        mod.targetCount = targetCount;
        if (applyVfx != null)
        {
            mod.applyVfx  = applyVfx;
        }
    }
}
