/*
 * A pooled shockwave that a ShockwaveMover child moves; the mover calls HandleHit and HandleEnd.
 * FireAtAngle aims and scales the shockwave and records whether it returns. Each hit is forwarded
 * to the CycloneSpinHandler as an empowered hit with bonusEmpoweredDamage added to the multiplier.
 * At its end, the shockwave either activates the returner shockwave or disables parentShockwave
 * after 0.75 s.
 */
using System.Collections;
using Unity.Mathematics;
using UnityEngine;

public class CycloneShockwave : PooledMonoBehaviour
{
    public CycloneSpinHandler spinHandler;
    public GameObject pivotGo;
    public float scalePerBonusRange;

    public CycloneShockwave parentShockwave;
    public CycloneShockwave returnerShockwave;

    private bool shockwaveReturns;
    public float bonusEmpoweredDamage;

    public void FireAtAngle(float angle, int range, float bonusEmpDamage, bool willReturn = false)
    {
        pivotGo.transform.eulerAngles = new Vector3(0, -angle, 0);
        // Range 2 gives scale 1, and each step above adds scalePerBonusRange: range 4 with 0.25
        // gives 1.5. A range below 2 shrinks the shockwave.
        float scale = 1 + ((range - 2) * scalePerBonusRange);
        transform.localScale = new Vector3(scale, scale, scale);
        bonusEmpoweredDamage = bonusEmpDamage;
        shockwaveReturns = willReturn;
        // The returner is hidden at every fire and is shown only from HandleEnd, and only when
        // this shot returns.
        returnerShockwave.gameObject.SetActive(false);
        if (shockwaveReturns) { 
            // The returner inherits the spin handler and bonus, so its hits count like the
            // outgoing wave's hits.
            returnerShockwave.spinHandler = spinHandler;
            returnerShockwave.bonusEmpoweredDamage = bonusEmpoweredDamage;
        }
    }

    private WaitForSeconds waitTime = new WaitForSeconds(0.75f);

    public void HandleEnd()
    {
        if (shockwaveReturns)
        {
            returnerShockwave.gameObject.SetActive(true);
            return;
        }
        StartCoroutine(DelayedDisable());
    }

    private IEnumerator DelayedDisable()
    {
        yield return waitTime;
        // This acts on parentShockwave, which may be a different object from the one running the
        // coroutine.
        parentShockwave.gameObject.SetActive(false);
    }

    public void HandleHit(Enemy enemy)
    {
        spinHandler.HandleEmpoweredHit(enemy, bonusEmpoweredDamage);
    }
}
