/*
 * Each frame moves this object to the health bar point of the enemy's collider model, once that
 * model exists.
 */
using UnityEngine;

public class HealthBarPositionSetter : MonoBehaviour
{
    [SerializeField] Enemy enemy;

    void Update()
    {
        if (enemy.colliderModel != null)
        {
            transform.position = enemy.colliderModel.healthBarTransform.position;
        }
    }
}
