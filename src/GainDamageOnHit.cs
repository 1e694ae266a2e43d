/*
 * An on-hit modifier that applies a cloned DamageModifier to the tower once, at initialization. On
 * each hit it raises that modifier's damage by damagePerHit and optionally plays a VFX at the
 * tower. With resetOnEndWave, a wave-end listener sets the bonus back to 0.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Gain damage on Hit")]
public class GainDamageOnHit : OnHitModifier, IUniqueModifier, IInitializedMod
{
    public int damagePerHit;
    public DamageModifier damageMod;
    public VFX buffVfx;
    public bool resetOnEndWave = true;

    private UpgradeHandler myUpgradeHandler;

    public override void HandleHit(Enemy enemy)
    {
        // With damagePerHit 2, five hits bring damageMod.damage to 10.
        damageMod.damage += damagePerHit;
        if (buffVfx != null)
        {
            buffVfx.Play(myUpgradeHandler.transform.position, 0);
        }
    }

    private void ResetDamage()
    {
        damageMod.damage = 0;
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myUpgradeHandler = parentUpgradeHandler;
        if (resetOnEndWave)
        {
            WaveManager.I.onEndWave += ResetDamage;
        }

        // The field is replaced by the clone before it is applied, so HandleHit and ResetDamage
        // change this tower's copy and not the asset.
        damageMod = Instantiate(damageMod);
        parentUpgradeHandler.ApplyModifier(damageMod);
    }

    private void OnDestroy()
    {
        WaveManager.I.onEndWave -= ResetDamage;
    }
}
