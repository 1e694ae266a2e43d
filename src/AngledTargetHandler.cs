/*
 * Gives a tower a fixed firing direction. At Start it registers its own copy of the angled
 * targeting mode with the targeting handler, wires that copy back to this component, and sizes the
 * capsule trigger colliders to the tower's range. The triggers fill enemiesInCollider with live
 * enemies inside the aimed lane, each listed once, and the mode reads that list when it picks a
 * target. Range modifier changes resize the capsules through an event subscription that OnDestroy
 * removes.
 */
using System.Collections.Generic;
using UnityEngine;

public class AngledTargetHandler : MonoBehaviour
{
    public int angle;

    public AngledTargetingMode targetingMode;

    public TargetingHandler tarHandler;
    public RangeGroup rangeGroup;
    public TowerRotator towerRotator;

    public PiercingProjectileHandler projHandler;

    public List<CapsuleCollider> capColliders;

    public List<Enemy> enemiesInCollider;

    private void Start()
    {
        InitializeAngledTargeting();
    }

    private void Update()
    {
        CheckForDeadEnemies();
    }

    void InitializeAngledTargeting()
    {
        // A copy is made so the references assigned below belong to this tower and not to the
        // shared asset.
        AngledTargetingMode target = Instantiate(targetingMode);
        target.myProjHandler = projHandler;
        target.angledTargetingHandler = this;
        target.targetingHandler = tarHandler;
        target.towerRotator = towerRotator;
        tarHandler.modes.Add(target);
        rangeGroup.onModifierChange += SetColliderRange;
        SetColliderRange();
    }

    void CheckForDeadEnemies()
    {
        for (int i = 0; i < enemiesInCollider.Count; i++)
        {
            if (!enemiesInCollider[i].gameObject.activeSelf || enemiesInCollider[i].health.isDead)
            {
                // Stepping i back after RemoveAt stops the loop from skipping the element that
                // shifts into the removed slot.
                enemiesInCollider.RemoveAt(i--);
            }
        }
    }

    public void SetAngle(int newAngle)
    {
        angle = newAngle;
        // Negating the angle makes the local X axis point at (cos angle, sin angle) on the XZ
        // plane, the same direction PiercingProjectileHandler.GetPiercePosition uses for an angle.
        transform.rotation = Quaternion.Euler(new Vector3(0, -angle, 0));
        tarHandler.modeIndex = 3;
        tarHandler.movementTargetType = MovementTargeting.Ground;
    }

    void SetColliderRange()
    {
        // Length is 4.33 plus 8.66 per unit of range. For example, a final range of 1.5 gives
        // 17.32, which equals the pierce reach when driftDistance is 4.33.
        float distance = 4.33f + (8.66f * rangeGroup.finalValue);
        for (int i = 0; i < capColliders.Count; i++)
        {
            capColliders[i].height = distance;
            capColliders[i].center = new Vector3(distance / 2, 0, 0);
        }        
    }


    private void OnTriggerEnter(Collider other)
    {
        EnemyCollider enemyCollider = other.GetComponent<EnemyCollider>();
        if (enemyCollider == null) { return; }
        Enemy enemy = enemyCollider.enemy;
        if (enemy.health.isDead)
        {
            return;
        }
        if (!enemiesInCollider.Contains(enemy))
        {
            enemiesInCollider.Add(enemy);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        EnemyCollider enemyCollider = other.GetComponent<EnemyCollider>();
        if (enemyCollider == null) { return; }
        Enemy enemy = enemyCollider.enemy;
        enemiesInCollider.Remove(enemy);
    }

    private void OnDestroy()
    {
        rangeGroup.onModifierChange -= SetColliderRange;
    }
}
