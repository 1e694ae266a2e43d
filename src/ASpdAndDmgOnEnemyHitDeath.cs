/*
 * Grows a tower's damage and attack-speed multiplier each time an enemy death is reported, and
 * clears both at every wave start and wave end. InitializeMod clones the two inspector modifiers
 * and applies the clones to the upgrade handler. HandleEnemyDeath adds the per-death amounts to
 * the clones and ResetMods zeroes them; after either change the attack speed group is
 * recalculated.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Forest/Attack Speed + Damage on Enemy Hit Death")]
public class ASpdAndDmgOnEnemyHitDeath : EnemyHitDeathModifier
{
    public int damagePerDeath;
    public float speedMultiPerDeath;

    //INSPECTOR OVERWRITTEN
    public DamageModifier damageMod;
    public AttackSpeedModifier speedMod;

    private AttackSpeedGroup myAttackSpeedGroup;

    public override void InitializeMod()
    {
        //INSPECTOR OVERWRITTEN
        damageMod = Instantiate(damageMod);
        speedMod = Instantiate(speedMod);

        myUpgradeHandler.ApplyModifier(damageMod);
        myUpgradeHandler.ApplyModifier(speedMod);
        myAttackSpeedGroup = myUpgradeHandler.attackSpeedGroup;

        // With both events subscribed, stacks last only within one wave.
        WaveManager.I.onStartWave += ResetMods;
        WaveManager.I.onEndWave += ResetMods;
    }

    public override void HandleEnemyDeath(Enemy e)
    {
        damageMod.damage += damagePerDeath;

        // Example: three deaths with speedMultiPerDeath 0.1 leave the multiplier at 0.3 until the
        // next reset.
        speedMod.multiplier += speedMultiPerDeath;
        myAttackSpeedGroup.RecalculateValue();
    }

    void ResetMods()
    {
        damageMod.damage = 0;
        speedMod.attacksPerSecond = 0f;
        speedMod.multiplier = 0f;

        myAttackSpeedGroup.RecalculateValue();
    }

    protected void OnDestroy()
    {
        base.OnDestroy();

        WaveManager.I.onEndWave -= ResetMods;
        WaveManager.I.onStartWave -= ResetMods;
    }
}
