/*
 * Once enabled, turns on the collider and wave particles and loops indefinitely, restarting the
 * wave particles and animation every emissionRate seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnergyEmitter : MonoBehaviour
{
    public float emissionRate;
    public GameObject colliderObj;
    public ParticleSystem wavePs;
    public Animator anim;
    public VFX hitVfx;
    [Space]
    public int damage;
    public float stunDuration;


    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    public void EnableEmitter()
    {
        colliderObj.SetActive(true);
        wavePs.gameObject.SetActive(true);
        StartCoroutine(EmitWave());
    }

    IEnumerator EmitWave()
    {
        while (true)
        {

            wavePs.Play();
            anim.Play("Base Layer.Emit Wave", 0, 0f);


            float timer = 0f;
            // Adds 0.02 per physics step, which matches Unity's default fixed timestep; an
            // emissionRate of 1 therefore waits 50 steps.
            while (timer < emissionRate)
            {
                timer += 0.02f;
                yield return fixedWait;
            }
        }
    }
}
