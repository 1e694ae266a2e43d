/*
 * Keeps the enemies this tower has cursed and the time left on each curse in two parallel lists.
 * Entries are added when the CurseApplier raises onEnemyCursed and dropped once their time runs
 * out.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CurseTracker : MonoBehaviour
{
    public List<Enemy> cursedEnemies;
    public List<float> curseTimes;
    private CurseApplier myApplier;
    [Space]
    public VFX curseVfx;
    public TowerVfxHandler vfxHandler;

    private void Start()
    {
        myApplier = GetComponent<CurseApplier>();
        myApplier.onEnemyCursed += TrackEnemyCurse;

        vfxHandler = GetComponent<TowerVfxHandler>();
    }

    private void FixedUpdate()
    {
        for (int i = 0; i < cursedEnemies.Count; i++)
        {
            // Counts down by 0.02 on each physics step, which equals seconds at Unity's default
            // fixed timestep.
            curseTimes[i] -= 0.02f;

            if (curseTimes[i] <= 0)
            {
                // Both lists are trimmed at the same index so they stay aligned; i-- then revisits
                // the entry that shifted down.
                curseTimes.RemoveAt(i);
                cursedEnemies.RemoveAt(i);
                i--;
            }
        }
    }

    private void TrackEnemyCurse(Enemy e)
    {
        // Cursing an enemy that is already tracked neither resets its timer nor replays the
        // effects.
        if (cursedEnemies.Contains(e))
            return;

        cursedEnemies.Add(e);
        curseTimes.Add(myApplier.CurseDuration);

        vfxHandler.PlayHit(e);
        curseVfx.Play(e.colliderModel.center, myApplier.CurseDuration);
    }

    private void OnDestroy()
    {
        if (myApplier != null)
        {
            myApplier.onEnemyCursed -= TrackEnemyCurse;
        }
    }
}
