/*
 * Upgrade that applies copies of a flat damage modifier and a damage multiplier to the tower. It
 * rewrites both from the piercing projectile handler whenever the upgrade handler reports a
 * modifier change.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Sniper/Flier Damage")]
public class SniperFlierDamage : TowerModifier, IUniqueModifier
{
    public int damagePerPierce;

    public float multiPerCount;

    public DamageModifier damageMod;

    public DamageMultiplier damageMultiMod;

    PiercingProjectileHandler myProjHandler;

    UpgradeHandler myUpgradeHandler;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myProjHandler = mono.GetComponent<PiercingProjectileHandler>();

        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();

        damageMod = Instantiate(damageMod);
        damageMultiMod = Instantiate(damageMultiMod);

        myUpgradeHandler.ApplyModifier(damageMod);
        myUpgradeHandler.ApplyModifier(damageMultiMod);

        myUpgradeHandler.onModifierChange += RecalculateValues;

        RecalculateValues();
    }

    void RecalculateValues()
    {
        // For example, damagePerPierce 5 with bounceCount 3 gives 10, and multiPerCount 0.1 with 3
        // projectiles gives 0.3. A single bounce gives no flat bonus.
        damageMod.damage = damagePerPierce * (myProjHandler.bounceCount - 1);

        damageMultiMod.damageMultiplier = multiPerCount * myProjHandler.projectileCount;
    }    

    private void OnDestroy()
    {
        myUpgradeHandler.onModifierChange -= RecalculateValues;
    }
}
