/*
 * Each time the tower's mushroom trap triggers, makes the tower's AttackHandler run a special
 * attack on one enemy picked at random from its RangeHandler. HandleTowerMod caches the three
 * components and subscribes, and OnDestroy unsubscribes through the same cached trap handler.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Attack On Trigger")]
public class AttackOnTrigger : TowerModifier, IUniqueModifier
{
    MushroomUpgradeHandler upgradeHandler;
    AttackHandler attackHandler;
    RangeHandler rangeHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        upgradeHandler = mono.GetComponent<MushroomUpgradeHandler>();
        if (upgradeHandler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        attackHandler = mono.GetComponent<AttackHandler>();

        rangeHandler = mono.GetComponent<RangeHandler>();

        upgradeHandler.trapHandler.onTrapTrigger += AttackRandomEnemy;
    }

    private void AttackRandomEnemy()
    {
        var enemies = rangeHandler.GetEnemies();
        // Unity's integer Random.Range excludes the upper bound, so the index runs from 0 to Count
        // - 1; with no enemies in range nothing happens.
        if (enemies.Count > 0)
            attackHandler.SpecialAttack(enemies[Random.Range(0, enemies.Count)]);
        else
            return;
    }

    private void OnDestroy()
    {
        upgradeHandler.trapHandler.onTrapTrigger -= AttackRandomEnemy;
    }
}
