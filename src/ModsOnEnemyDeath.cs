/*
 * When an enemy dies in range of the divine tower's first beam, grants a speed and a damage
 * modifier to supported spirits and plays an effect on each. The grant goes to every spirit or to
 * one picked at random. HandleTowerMod copies both modifiers and defers setup until the beam
 * exists. HandleInitialization then links the beam's spirit list and its death event. Each grant
 * is removed after buffDuration by a coroutine on the beam handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Divine/Mods on Enemy Death")]
public class ModsOnEnemyDeath : TowerModifier, IUniqueModifier
{
    [System.Serializable]
    public class ModSettings
    {
        public Modifier mod;
        public bool isTimed;
        public float time;
    }

    public AttackSpeedModifier baseSpeedMod;
    public float buffDuration;
    public DamageModifier baseDamageMod;
    public int damagePerApplication;
    public bool applyToAllSpirits;
    public VFX effectVfx;

    

    private List<BuildingTile> supportedSpirits;

    DivineBeam myBeam;
    DivineBeamHandler myBeamHandler;
    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();

    void HandleEffect(Enemy e)
    {
        // With applyToAllSpirits every supported spirit is granted; otherwise one random spirit
        // is, and nothing happens when the list is empty.
        if (applyToAllSpirits)
        {
            if(supportedSpirits.Count == 0)
            {
                return;
            }
            for(int i = 0; i < supportedSpirits.Count; i++)
            {
                ApplyModifiers(supportedSpirits[i]);
                HandleVFX(supportedSpirits[i]);
            }
        } else
        {
            var spirit = PickSpirit();
            if (spirit == null)
            {
                return;
            }
            ApplyModifiers(spirit);
            HandleVFX(spirit);
        }
    }

    Dictionary<BuildingTile, DamageModifier> spiritDamageDict = new Dictionary<BuildingTile, DamageModifier>();

    void ApplyModifiers(BuildingTile s)
    {
        UpgradeHandler upgradeHandler = s.upgradeHandler;

        // The same copied instances go to every spirit and on every death, and each grant starts
        // its own removal coroutine.
        upgradeHandler.ApplyModifier(baseSpeedMod);
        myBeamHandler.StartCoroutine(RemoveModifier(upgradeHandler, baseSpeedMod));

        upgradeHandler.ApplyModifier(baseDamageMod);
        myBeamHandler.StartCoroutine(RemoveModifier(upgradeHandler, baseDamageMod));
    }

    IEnumerator RemoveModifier(UpgradeHandler handler, Modifier mod)
    {
        // Counts 0.02 seconds per physics step, so a buffDuration of 3 waits 150 steps.
        for(float i = 0; i < buffDuration; i += 0.02f)
        {
            yield return fixedWait;
        }
        handler.RemoveModifier(mod);
    }

    void ResetDamageDict()
    {
        List<BuildingTile> towersToRemove = new List<BuildingTile>();
        foreach (var kvp in spiritDamageDict)
        {
            if(kvp.Key == null)
            {
                towersToRemove.Add(kvp.Key);
                continue;
            }
            kvp.Value.damage = 0;
        }
        for(int i = 0; i < towersToRemove.Count; i++)
        {
            spiritDamageDict.Remove(towersToRemove[i]);
        }
    }

    BuildingTile PickSpirit()
    {
        if(supportedSpirits.Count == 0)
        {
            return null;
        }
        // The int overload of Random.Range excludes its upper bound, so indices 0 to Count - 1 can
        // be picked.
        return supportedSpirits[Random.Range(0, supportedSpirits.Count)];
    }

    void HandleVFX(BuildingTile s)
    {
        effectVfx.Play(s.transform.position, 0f);
    }

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myBeamHandler = mono.GetComponent<DivineBeamHandler>();
        if(myBeamHandler == null)
        {
            Debug.LogError("Error: no beamhandler found");
            return;
        }
        WaveManager.I.onEndWave += ResetDamageDict;

        // Replaces the asset references with copies, which are what the spirits then receive.
        baseSpeedMod = Instantiate(baseSpeedMod);
        baseDamageMod = Instantiate(baseDamageMod);


        //setup subscriptions
        myBeam = myBeamHandler.beams[0];
        if(myBeam == null)
        {
            // If the beam does not exist yet, setup waits for onBeamCreated, and
            // HandleInitialization unsubscribes itself after it runs.
            myBeamHandler.onBeamCreated += HandleInitialization;
        } else
        {
            HandleInitialization();
        }
    }

    void HandleInitialization()
    {
        myBeam = myBeamHandler.beams[0];
        BeamSupportHandler supportHandler = myBeam.GetComponent<BeamSupportHandler>();
        BeamEnemyFinder beamEnemyFinder = myBeam.GetComponent<BeamEnemyFinder>();

        // Holds the support handler's list object itself, not a copy of its current contents.
        supportedSpirits = supportHandler.supportedSpirits;
        beamEnemyFinder.deathListener.onEnemyDiedInRange += HandleEffect;

        //unsubscribe
        myBeamHandler.onBeamCreated -= HandleInitialization;
    }

    private void OnDestroy()
    {
        WaveManager.I.onEndWave -= ResetDamageDict;
    }
}
