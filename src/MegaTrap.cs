/*
 * A periodic area trap. Every triggerRate seconds of fixed time it checks its range handler for
 * enemies, and if any are present it plays a trigger effect and passes each enemy to the debuffer.
 * It registers with TrapTileTracker in Start, unregisters when destroyed, and counts its
 * successful triggers per wave.
 */
using System.Collections.Generic;
using UnityEngine;

public class MegaTrap : MonoBehaviour
{
    public float triggerRate;

    public HexTile myTile;

    public RangeHandler rangeHandler;
    public MegaTrapDebuffer debuffer;
    public MushroomTrapHandler myTrapHandler;

    [Header("VFX")]
    public VFX triggerVfx;
    public VFX hitVfx;

    [Header("Other")]
    public int triggersThisWave;



    float timeSinceLastTrigger;

    protected MushroomTrapAnimator trapAnimator;

    
    private void Start()
    {
        // Starting from the current fixed time means the first trigger happens one full
        // triggerRate after Start.
        timeSinceLastTrigger = Time.fixedTime;

        trapAnimator = GetComponent<MushroomTrapAnimator>();
        myTile = GetComponentInParent<HexTile>();

        TrapTileTracker.I.AddMegaTrap(this);

        WaveManager.I.onStartWave += ResetTriggerCount;
        WaveManager.I.onEndWave += ResetTriggerCount;
    }

    private void FixedUpdate()
    {
        CheckForTrigger();
    }

    void CheckForTrigger()
    {
        // The loop catches up on missed intervals. With triggerRate 1 and 2.5 seconds elapsed, it
        // triggers twice and carries the remaining 0.5 into the next check.
        while (Time.fixedTime - timeSinceLastTrigger > triggerRate)
        {
            TriggerTrap();
            timeSinceLastTrigger += triggerRate;
        }
    }

    void TriggerTrap()
    {
        trapAnimator.SetTrapTriggerState(false);

        if (rangeHandler.GetEnemies().Count == 0)
        {
            return;
        }

        // Only triggers that found enemies are counted, and the count is reset to zero at both
        // wave start and wave end.
        triggersThisWave++;
        HandleSporeReleaseAt(transform.position);

        trapAnimator.SetTrapTriggerState(true);
        myTrapHandler.InvokeSporeRelease();
    }

    public void HandleSporeReleaseAt(Vector3 pos)
    {
        float radius = rangeHandler.rangeGroup.finalValue * 8.66f;


        List<Enemy> enemiesInRange = rangeHandler.GetEnemies();

        triggerVfx.Play(pos).ExpandEffect(radius);

        HandleEnemyHit(enemiesInRange);

    }

    void HandleEnemyHit(List<Enemy> enemies)
    {
        for(int i = 0; i < enemies.Count; i++)
        {
            hitVfx.Play(enemies[i].colliderModel.center);
            debuffer.HandleHit(enemies[i]);
        }
    }

    void ResetTriggerCount()
    {
        triggersThisWave = 0;
    }

    private void OnDestroy()
    {
        TrapTileTracker.I.RemoveMegaTrap(this);

        WaveManager.I.onStartWave -= ResetTriggerCount;
        WaveManager.I.onEndWave -= ResetTriggerCount;
    }

}
