/*
 * Draws a continuous laser from laserStartTrans to the current target's collider center. Attack
 * events from the AttackHandler set or clear the target. Each frame, Update moves the beam, hit
 * point, muzzle flash, optional extra hit object and optional ramp effect, and hides the laser
 * once the target is gone or dead. An optional ramp script switches on extra child effects and
 * changes the beam width as it ramps. OnDestroy removes every event subscription made here.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserVfxController : MonoBehaviour
{
    [Header("Laser References")]
    public GameObject mainLaserObj;
    public LineRenderer laserLineRen;
    public Transform hitObjTransform;
    public Transform muzzleTransform;
    public Transform rampVfxTransform;
    public Transform extraHitObj;
    [Space]
    public Transform laserStartTrans;

    [Header("Components")]
    public AttackHandler atkHandler;

    Enemy targetEnemy;

    public List<GameObject> rampVfxChildren;
    GainDamageWhileInCombat rampScript;


    private void Start()
    {
        SetListeners();
    }

    private void Update()
    {
        SetLaserPosition();
    }

    private void SetLaserPosition()
    {
        // This check runs every frame, so the beam hides as soon as the target dies without
        // waiting for another attack event.
        if(targetEnemy == null || targetEnemy.health.isDead)
        {
            DisableLaser();
            return;
        }

        Vector3 newPos = targetEnemy.colliderModel.center.position;

        laserLineRen.SetPosition(0, laserStartTrans.position);
        laserLineRen.SetPosition(1, newPos);
        hitObjTransform.position = newPos;
        if (extraHitObj != null)
        {
            extraHitObj.position = newPos;
        }

        muzzleTransform.position = laserStartTrans.position;
        muzzleTransform.LookAt(targetEnemy.colliderModel.center);

        if(rampVfxTransform == null)
        {
            return;
        }

        rampVfxTransform.position = laserStartTrans.position;
        rampVfxTransform.LookAt(targetEnemy.colliderModel.center);

        float dist = Vector3.Distance(laserStartTrans.position, newPos);
        // The ramp effect is scaled uniformly by beam length. For example, a target 12 units away
        // scales it to 12 on every axis.
        rampVfxTransform.localScale = new Vector3(dist, dist, dist);
    }

    public void SetRampScript(GainDamageWhileInCombat script)
    {
        // Unsubscribing from the previous script first keeps an older ramp script from driving
        // this laser after a swap.
        if(rampScript != null)
        {
            rampScript.onIncrement -= EnableRampObj;
            rampScript.onStopRamp -= DisableAllRampObjs;
            rampScript.onMax -= SetMaxRamp;
        }

        rampScript = script;
        rampScript.onIncrement += EnableRampObj;
        rampScript.onStopRamp += DisableAllRampObjs;
        rampScript.onMax += SetMaxRamp;
    }

    void EnableRampObj(int index)
    {
        // Ramp increments are 1-based: index 1 turns on the first child, so index 0, or an index
        // above the list's count, would be out of range.
        rampVfxChildren[index - 1].gameObject.SetActive(true);
    }

    void SetMaxRamp()
    {
        laserLineRen.startWidth = 3;
        laserLineRen.endWidth = 3;
    }

    void DisableAllRampObjs()
    {
        for (int i = 0; i < rampVfxChildren.Count; i++)
        {
            rampVfxChildren[i].gameObject.SetActive(false);
        }

        laserLineRen.startWidth = 1.5f;
        laserLineRen.endWidth = 1.5f;
    }

    private void EnableLaser()
    {
        // Positions are updated before the object is shown, so the first visible frame does not
        // draw the beam at its old endpoints.
        SetLaserPosition();
        mainLaserObj.SetActive(true);
        if(extraHitObj != null)
        {
            extraHitObj.gameObject.SetActive(true);
        }
    }

    private void DisableLaser()
    {
        mainLaserObj.SetActive(false);
        if(extraHitObj != null)
        {
            extraHitObj.gameObject.SetActive(false);
        }
    }

    private void SetTarget(Enemy e)
    {
        targetEnemy = e;
        EnableLaser();
    }

    private void RemoveTarget()
    {
        targetEnemy = null;
        DisableLaser();
    }

    public void SetExtraHitObject(GameObject hitObj)
    {
        if(extraHitObj != null)
        {
            Destroy(extraHitObj.gameObject);
        }
        // The new instance has no parent, which is why OnDestroy destroys it explicitly.
        GameObject newObj = Instantiate(hitObj);
        extraHitObj = newObj.transform;
    }

    public void ChangeLaserBeam(GameObject newLaserObj)
    {
        Destroy(mainLaserObj);
        mainLaserObj = newLaserObj;
        // The new beam object must have children named Laser Beam, Hit Point and Flash.
        // rampVfxTransform and extraHitObj are kept as they were.
        laserLineRen = newLaserObj.transform.Find("Laser Beam").GetComponent<LineRenderer>();
        hitObjTransform = newLaserObj.transform.Find("Hit Point");
        muzzleTransform = newLaserObj.transform.Find("Flash");
    }

    public void SetListeners()
    {
        atkHandler.onAttack += SetTarget;
        atkHandler.onSpecialAttack += SetTarget;
        atkHandler.onStopAttacking += RemoveTarget;
    }

    private void OnDestroy()
    {
        atkHandler.onAttack -= SetTarget;
        atkHandler.onSpecialAttack -= SetTarget;
        atkHandler.onStopAttacking -= RemoveTarget;

        if (rampScript != null)
        {
            rampScript.onIncrement -= EnableRampObj;
            rampScript.onStopRamp -= DisableAllRampObjs;
            rampScript.onMax -= SetMaxRamp;
        }

        if (extraHitObj != null)
        {
            Destroy(extraHitObj.gameObject);
        }
    }
}
