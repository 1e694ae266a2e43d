/*
 * Turns the enemy smoothly to face each new movement target on the horizontal plane.
 */
using UnityEngine;

public class EnemyRotator : MonoBehaviour
{
    bool rotating;
    Quaternion newRotation;
    private void Update()
    {
        if(rotating)
        transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * 3);
    }

    public void SetRotation(Vector3 target)
    {
        // Yaw where 0 faces +z: a target directly along +x gives 90 degrees.
        float angle = Mathf.Atan2(target.x - transform.position.x, target.z - transform.position.z) * Mathf.Rad2Deg;
        rotating = true;
        newRotation = Quaternion.Euler(0, angle, 0);
    }
}
