/*
 * Plays a tower's attack and select sounds by MasterAudio group name. The attack sound is skipped
 * when hasAttackSound is false.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class TowerAudio : MonoBehaviour
{
    public string attackGroupName;
    public string selectGroupName;
    public bool hasAttackSound = true;

    public void PlayFireClip()
    {
        if (!hasAttackSound) return;

        MasterAudio.PlaySoundAndForget(attackGroupName);
    }
    public void PlaySelectClip()
    {
        MasterAudio.PlaySoundAndForget(selectGroupName);
    }
}
