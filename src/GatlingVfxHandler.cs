/*
 * Drives the gatling visuals from the RampingAttackHandler on the same object. Reaching max speed
 * shows maxObj; starting cooldown fires the Disable animator trigger and plays the cooldown
 * particles; ending cooldown stops those particles. When setHellemental is set, the element effect
 * on hellementVfx turns on and off with the max state.
 */
using UnityEngine;

public class GatlingVfxHandler : MonoBehaviour
{
    RampingAttackHandler atkHandler;

    public Transform maxObjTransform;

    public GameObject maxObj;

    int disableHash = Animator.StringToHash("Disable");

    public ParticleSystem cdPs;

    public Animator maxObjAnimator;

    public bool setHellemental;
    public ElementType myElement;
    public HellementVfxHandler hellementVfx;
    
    void Start()
    {
        atkHandler = GetComponent<RampingAttackHandler>();
        atkHandler.onMaxSpeed += SetMaxVfx;
        atkHandler.onCooldown += RemoveMaxVfx;
        atkHandler.onCooldownEnd += RemoveCdVfx;

        // The cooldown particles start stopped and play only once the first cooldown begins.
        cdPs.Stop();
    }

    void SetMaxVfx()
    {
        maxObj.SetActive(true);

        if(setHellemental)
        {
            hellementVfx.SetEffect(myElement, true);
        }
    }

    void RemoveMaxVfx()
    {
        maxObjAnimator.SetTrigger(disableHash);
        cdPs.Play();

        if(setHellemental)
        {
            hellementVfx.SetEffect(myElement, false);
        }
    }

    void RemoveCdVfx()
    {
        cdPs.Stop();
    }

    void OnDestroy()
    {
        atkHandler.onMaxSpeed -= SetMaxVfx;
        atkHandler.onCooldown -= RemoveMaxVfx;
        atkHandler.onCooldownEnd -= RemoveCdVfx;
    }
}
