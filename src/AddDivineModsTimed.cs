/*
 * Periodically gives spirit tiles a temporary attack-speed modifier, on a tower that has a
 * DivineBeamHandler. HandleTowerMod clones the speed modifier and subscribes to the beam handler's
 * onBeamCreated event. Once the beam count reaches beamCt, it runs HandleInitialization, which
 * gathers each beam's BeamSupportHandler spirit list and restarts ApplicationLoop on the beam
 * handler. Every buffInterval seconds of fixed updates, the loop calls HandleEffect. HandleEffect
 * does nothing before a wave starts; otherwise it picks one random spirit or all of them. Each
 * pick gets the modifier and a VFX, and a coroutine on that spirit removes the modifier after
 * buffDuration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Divine/Periodically Apply Timed Mods")]
public class AddDivineModsTimed : TowerModifier, IUniqueModifier
{
    public float buffInterval;
    public AttackSpeedModifier baseSpeedMod;
    public float buffDuration;
    public bool applyToAllSpirits;
    public VFX effectVfx;
    private List<List<BuildingTile>> supportedSpirits = new List<List<BuildingTile>>();
    private DivineBeamHandler myBeamHandler;
    /// <summary>
    /// One wait instance, reused by both the interval loop and every removal timer.
    /// </summary>
    private WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    /// <summary>
    /// Kept so a later initialization can stop the running loop first; without it, each
    /// onBeamCreated call would stack another loop.
    /// </summary>
    private Coroutine applicationCo;

    private void HandleEffect()
    {
        if (!WaveManager.I.waveHasStarted)
        {
            return;
        }

        List<BuildingTile> sTiles = PickSpirit(applyToAllSpirits);
        for(int i = 0; i < sTiles.Count; i++)
        {
            ApplyModifiers(sTiles[i]);
            HandleVFX(sTiles[i]);
        }
    }

    private void ApplyModifiers(BuildingTile s)
    {
        var handler = s.upgradeHandler;

        handler.ApplyModifier(baseSpeedMod);
        // The removal timer runs on the spirit tile's own MonoBehaviour, so each application has
        // its own timer. Every spirit receives the same cloned modifier instance.
        s.StartCoroutine(RemoveModifier(handler, baseSpeedMod));
    }

    private IEnumerator RemoveModifier(UpgradeHandler handler, Modifier mod)
    {
        // Each fixed update counts as 0.02 s here, so buffDuration 1 waits 50 fixed updates before
        // the modifier is removed.
        for (float i = 0; i<buffDuration; i+=0.02f)
        {
            yield return fixedWait;
        }
        handler.RemoveModifier(mod);
    }

    /// <summary>
    /// Reused between calls, so the list PickSpirit returns is overwritten by the next call and
    /// must be consumed first.
    /// </summary>
    private List<BuildingTile> pickList = new List<BuildingTile>();
    private List<BuildingTile> pickListSingle = new List<BuildingTile>();

    /// <summary>
    /// Flattens every beam's spirit list into pickList. A spirit listed under two beams appears
    /// twice, so it is buffed twice when returnAll is true and is twice as likely to be picked
    /// otherwise. Random.Range with ints excludes the maximum, so the index stays within
    /// 0..Count-1. With no spirits, the single-pick list comes back empty.
    /// </summary>
    private List<BuildingTile> PickSpirit(bool returnAll)
    {
        pickList.Clear();
        for(int i = 0; i<supportedSpirits.Count; i++)
        {
            List<BuildingTile> sList = supportedSpirits[i];
            for(int j = 0; j<sList.Count; j++)
            {
                pickList.Add(sList[j]);
            }
        }

        if (returnAll)
        {
            return pickList;
        }

        pickListSingle.Clear();
        if(pickList.Count > 0)
        {
            pickListSingle.Add(pickList[Random.Range(0, pickList.Count)]);
        }

        return pickListSingle;
    }

    private void HandleVFX(BuildingTile s)
    {
        effectVfx.Play(s.transform.position);
    }

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myBeamHandler = mono.GetComponent<DivineBeamHandler>();

        if(myBeamHandler == null)
        {
            Debug.LogError("Error: no beamhandler found");
            return;
        }

        // The clone keeps this tower's apply and remove calls on its own copy instead of the
        // shared asset.
        baseSpeedMod = Instantiate(baseSpeedMod);

        // Subscribing before the count check means later beam creations also rebuild the spirit
        // lists and restart the loop.
        myBeamHandler.onBeamCreated += HandleInitialization;
        // While fewer than beamCt beams exist, initialization waits for onBeamCreated.
        if(myBeamHandler.beams.Count < myBeamHandler.beamCt)
        {
            return;
        }
        HandleInitialization();
    }

    private void HandleInitialization()
    {
        // Rebuilt from scratch on each call, so beams added since the last call are included.
        supportedSpirits.Clear();
        for (int i = 0; i < myBeamHandler.beams.Count; i++)
        {
            var beam = myBeamHandler.beams[i];
            var beamSupportHandler = beam.GetComponent<BeamSupportHandler>();
            supportedSpirits.Add(beamSupportHandler.supportedSpirits);
        }

        if(applicationCo != null)
        {
            myBeamHandler.StopCoroutine(applicationCo);
        }
        applicationCo = myBeamHandler.StartCoroutine(ApplicationLoop());
    }

    private IEnumerator ApplicationLoop()
    {
        while (true)
        {
            // Counts real fixed timesteps: buffInterval 5 with a 0.02 s step waits 250 fixed
            // updates, applies once, then repeats until stopped.
            for (float i = 0; i < buffInterval; i += Time.fixedDeltaTime)
            {
                yield return fixedWait;
            }
            HandleEffect();
        }
    }
}
