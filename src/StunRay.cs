/*
 * Plays one ray's attack: it sets the animator trigger held in attackHash, which EditStunRay can
 * swap, and plays its sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class StunRay : MonoBehaviour
{
    [SerializeField] private Animator animator;
    public int attackHash = Animator.StringToHash("Attack");

    public void Attack()
    {
        animator.SetTrigger(attackHash);
        MasterAudio.PlaySoundAndForget("Laser Wind Trigger");
    }
}
