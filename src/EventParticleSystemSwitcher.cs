using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays or stops each listed particle system by event state: during an event each one plays if
/// eventStatus is true and stops otherwise, and the normal state does the opposite.
/// </summary>
public class EventParticleSystemSwitcher : EventSwitcher
{
    public List<ParticleSystem> psList;
    public bool eventStatus;

    protected override void SetEvent()
    {
        for (int i = 0; i < psList.Count; i++)
        {
            SetPs(psList[i], eventStatus);
        }
    }

    protected override void SetNormal()
    {
        for (int i = 0; i < psList.Count; i++)
        {
            SetPs(psList[i], !eventStatus);
        }
    }

    public void SetPs(ParticleSystem ps, bool val)
    {
        // Null entries in the list are skipped.
        if (ps == null)
        {
            return;
        }

        if (val)
        {
            ps.Play();
        }
        else
        {
            ps.Stop();
        }
    }
}
