/*
 * Turns a tower's rotatedObj toward the enemy it attacks. On each attack event, LookAtTarget sets
 * a yaw goal and starts a rotationTime window. During that window, Update eases toward the goal.
 * Afterwards, it snaps to look straight at the target each frame until the target dies.
 * SetCustomRotation sets a fixed yaw and makes the next attack skip retargeting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerRotator : MonoBehaviour
{
    private AttackHandler attackHandler;
    public Transform rotatedObj;
    public Vector3 initPos = Vector3.zero;
    [Space]
    public float rotationSpeed = 8f;
    public float rotationTime = 0.15f;
    bool isRotating;
    Quaternion newRotation;
    Enemy target;
    public Transform transformToInit;
    bool rotationIsInitialized;
    bool rotationIsCustom;
    WaitForSeconds rotationWait;
    Coroutine rotationCo;

    void Start()
    {
        if (rotatedObj != null)
        {
            attackHandler = GetComponent<AttackHandler>();
            // The attack events are subscribed only when rotatedObj is set, so a tower without one
            // never rotates.
            attackHandler.onAttack += LookAtTarget;
            attackHandler.onSpecialAttack += LookAtTarget;
        }

        rotationWait = new WaitForSeconds(rotationTime);
    }

    void Update()
    {
        if (isRotating)
        {
            // With factor deltaTime × 8 at 60 fps, each frame covers about 13% of the remaining
            // angle.
            rotatedObj.rotation = Quaternion.Lerp(rotatedObj.rotation, newRotation, Time.deltaTime * rotationSpeed);
        }
        else
        {
            if (target != null)
            {
                if (target.health.isDead != true)
                {
                    // Unlike the yaw-only ease, LookAt also tilts toward the target's height.
                    rotatedObj.LookAt(target.transform.position);
                }
            }
        }
    }

    public void LookAtTarget(Enemy e)
    {
        // transformToInit is set to initPos on the first attack event, even when the enemy is
        // null.
        if (!rotationIsInitialized) InitializeRotation();

        if (e == null) return;

        if (rotationIsCustom)
        {
            // A custom rotation survives exactly one attack event, which is consumed here without
            // changing the rotation.
            rotationIsCustom = false;
            return;
        }

        isRotating = true;

        target = e;
        Vector3 dir = e.transform.position;
        // Atan2(dx, dz) gives the compass yaw from the +Z axis. For example, a target 1 unit along
        // +X and 1 along +Z gives 45°.
        float angle = Mathf.Atan2(dir.x - rotatedObj.position.x, dir.z - rotatedObj.position.z) * 180 / Mathf.PI;
        newRotation = Quaternion.Euler(0f, angle, 0f);
        
        // The running window is restarted, so easing lasts rotationTime from the most recent
        // attack.
        if (rotationCo != null) StopCoroutine(rotationCo);

        rotationCo = StartCoroutine(Rotate());
    }

    public void SetCustomRotation(float val)
    {
        // The value maps to yaw as 90 − val. For example, 0 gives 90° and 90 gives 0°.
        rotatedObj.rotation = Quaternion.Euler(new Vector3(0, -val + 90, 0));
        // Clearing the target stops Update from snapping back to an enemy.
        target = null;
        isRotating = false;
        rotationIsCustom = true;
    }

    IEnumerator Rotate()
    {
        yield return rotationWait;
        isRotating = false;
    }

    void InitializeRotation()
    {
        transformToInit.transform.eulerAngles = initPos;
        rotationIsInitialized = true;
    }
}
