/*
 * Base for mods that react to enemy deaths. Applying one adds a new EnemyHitDeathListener to the
 * tower, routes its events to HandleEnemyDeath, and then calls InitializeMod.
 */
using UnityEngine;

public abstract class EnemyHitDeathModifier : TowerModifier, IUniqueModifier
{
    protected EnemyHitDeathListener myDeathListener;
    protected UpgradeHandler myUpgradeHandler;
    public abstract void InitializeMod();
    public abstract void HandleEnemyDeath(Enemy e);

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myDeathListener = mono.gameObject.AddComponent<EnemyHitDeathListener>();
        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();
        myDeathListener.onEnemyHitDeath += HandleEnemyDeath;
        // Runs last, so subclasses can already use myUpgradeHandler here.
        InitializeMod();
    }

    protected void OnDestroy()
    {
        myDeathListener.onEnemyHitDeath -= HandleEnemyDeath;
    }
}
