/*
 * Stretches a beam object from start to target and sizes its capsule collider and line to match.
 */
using UnityEngine;

public class CloneLaser : MonoBehaviour
{
    public CapsuleCollider myCol;
    public LineRenderer myLineRen;

    public void SetLaser(Vector3 origin, Vector3 start, Vector3 target)
    {
        transform.position = start;

        float length = Vector3.Distance(start, target);

        myCol.height = length;
        // Centred at half the length on local z, the capsule spans from start to target once the
        // object faces the target.
        myCol.center = new Vector3(0f, 0f, length / 2);

        myLineRen.SetPosition(1, new Vector3(0f, 0f, length));

        Quaternion rotation = Quaternion.LookRotation(target - start);
        transform.rotation = rotation;
    }
}
