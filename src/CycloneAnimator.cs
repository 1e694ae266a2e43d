/*
 * Plays the cyclone spin animation and times each spin's release. It holds a countdown per spin
 * index and calls HandleSpinRelease for that index once the countdown drops below zero. A negative
 * slot means idle, so five indices, 0 to 4, can run at once.
 */
using UnityEngine;

public class CycloneAnimator : MonoBehaviour
{
    public VFX spinVfx;
    public int attackCount;

    Animator anim;

    int attackHash = Animator.StringToHash("Attack");
    int attackSpeedHash = Animator.StringToHash("Attack Speed");

    float[] indexArr = new float[5];

    public CycloneSpinHandler spinHandler;
    public float spinReleaseTime;

    private void Start()
    {
        anim = GetComponent<Animator>();

        indexArr[0] = -1;
        indexArr[1] = -1;
        indexArr[2] = -1;
        indexArr[3] = -1;
        indexArr[4] = -1;
    }

    private void FixedUpdate()
    {        
        for (int i = 0; i < indexArr.Length; i++)
        {
            if (indexArr[i] < 0)
                continue;

            indexArr[i] -= Time.fixedDeltaTime;

            if (indexArr[i] < 0)
                spinHandler.HandleSpinRelease(i);
        }
    }

    /// <summary>
    /// Animation speed scales inversely with spinRate: spinRate 0.15 gives speed 2, and with
    /// spinReleaseTime 0.5 the release comes 0.25 seconds later.
    /// </summary>
    public void AnimateSpin(float spinRate, int index)
    {
        float animSpeed = 0.30f / spinRate;

        anim.SetFloat(attackSpeedHash, animSpeed);
        anim.SetTrigger(attackHash);

        indexArr[index] = spinReleaseTime / animSpeed;
    }

    public void ReleaseSpin()
    {
    }

    public void ReleaseProjectile()
    {
    }    
}
