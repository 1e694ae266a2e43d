/*
 * Plain class, owned by a RangeHandler or a BeamEnemyFinder, that learns when enemies die inside
 * that owner's enemy containers. SetListeners adds it to each container's deathListeners.
 * TriggerEnemyDeathEvent raises onEnemyDiedInRange once per enemy and clears the list of seen
 * enemies at the end of the frame. As a result, an enemy reported by several containers in one
 * frame fires the event only once.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DeathInRangeListener
{
    private RangeHandler myRangeHandler;
    private BeamEnemyFinder myBeamFinder;
    private List<EnemyContainer> containers;

    private List<Enemy> enemiesThatDied;
    private Coroutine clearCo;
    private WaitForEndOfFrame waitTime = new WaitForEndOfFrame();

    /// <summary>
    /// Only one of myRangeHandler and myBeamFinder is set, depending on the constructor used; the
    /// other stays null, and later code branches on that.
    /// </summary>
    public DeathInRangeListener(RangeHandler rangeHandler)
    {
        myRangeHandler = rangeHandler;
        containers = new List<EnemyContainer>();

        enemiesThatDied = new List<Enemy>();
    }

    public DeathInRangeListener(BeamEnemyFinder beamFinder)
    {
        myBeamFinder = beamFinder;
        containers = new List<EnemyContainer>();

        enemiesThatDied = new List<Enemy>();
    }

    public event EnemyPass onEnemyDiedInRange;
    public delegate void EnemyPass(Enemy e);

    public void TriggerEnemyDeathEvent(Enemy e)
    {
        // Further reports of the same enemy within the frame are ignored.
        if (enemiesThatDied.Contains(e))
            return;

        enemiesThatDied.Add(e);

        onEnemyDiedInRange?.Invoke(e);

        if (clearCo == null)
        {
            // The coroutine runs on the owner, because this class is not a MonoBehaviour and
            // cannot start one itself.
            if (myRangeHandler != null)
                myRangeHandler.StartCoroutine(ClearEnemyList());
            else if (myBeamFinder != null)
                myBeamFinder.StartCoroutine(ClearEnemyList());
        }
    }

    public void SetListeners()
    {
        // Clearing first empties containers, so containers[i] below is exactly the entry just
        // added, and a repeated call does not register twice.
        RemoveListeners();

        if (myRangeHandler != null)
        {
            for (int i = 0; i < myRangeHandler.containers.Count; i++)
            {
                containers.Add(myRangeHandler.containers[i]);
                containers[i].deathListeners.Add(this);
            }
        }
        else if (myBeamFinder != null)
        {
            for (int i = 0; i < myBeamFinder.containers.Count; i++)
            {
                containers.Add(myBeamFinder.containers[i]);
                containers[i].deathListeners.Add(this);
            }
        }
    }

    public void RemoveListeners()
    {
        for (int i = 0; i < containers.Count; i++)
        {
            containers[i].deathListeners.Remove(this);
        }

        containers.Clear();
    }

    private IEnumerator ClearEnemyList()
    {
        // Waiting until the end of the frame means every report of the same death in this frame is
        // filtered before the list empties.
        yield return waitTime;
        enemiesThatDied.Clear();
    }
}
