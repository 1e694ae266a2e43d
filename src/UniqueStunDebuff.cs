/*
 * On apply, this debuff adds a StunEffect for stunTime, and a running stun instead gets the time
 * through AddStun.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Unique Stun")]
public class UniqueStunDebuff : Debuff
{
    public float stunTime;
    public bool appliesToElites;

    public override void ApplyBuff(Enemy e)
    {
        StunEffect stun = new StunEffect(e, stunTime, appliesToElites);
        e.effectTracker.AddEffect(stun);
    }

    public override void RemoveBuff(Enemy e)
    {
        
    }
}
