/*
 * Gatling tower modifier that stacks bonus damage each time the tower reaches max speed and clears
 * it when a wave ends. HandleTowerMod hooks onMaxSpeed and the WaveManager end-of-wave event. It
 * puts a cloned DamageModifier into the tower's DamageGroup conditional modifiers.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Gatling/Damage on Max")]
public class DamageOnMax : TowerModifier, IUniqueModifier
{
    public int damagePerMax;
    public DamageModifier damageModifier;

    RampingAttackHandler attackHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        attackHandler = mono.GetComponent<RampingAttackHandler>();
        if (attackHandler == null)
        {
            Debug.LogError("Error: attempting to add" +
                " gatling mod to non gatling tower");
        }
        attackHandler.onMaxSpeed += AddDamage;
        WaveManager.I.onEndWave += ResetDamage;

        // The clone keeps the stacked bonus per tower and leaves the asset untouched.
        damageModifier = Instantiate(damageModifier);
        mono.GetComponent<DamageGroup>().conditionalMods.Add(damageModifier);
    }

    void AddDamage()
    {
        // Example: damagePerMax 3, reaching max twice in one wave gives +6 until the wave ends.
        damageModifier.damage += damagePerMax;
    }

    void ResetDamage()
    {
        damageModifier.damage = 0;
    }
}
