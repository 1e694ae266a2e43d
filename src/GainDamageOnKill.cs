/*
 * Turns enemy hits into bonus damage on the next attack. It uses a private zero-damage modifier
 * placed in the damage group's conditional mods.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Gain Damage On Kill")]
public class GainDamageOnKill : TowerModifier, IUniqueModifier
{
    public int damagePerKill;
    public DamageModifier blankMod;
    private DamageGroup dmgGroup;
    private AttackHandler atk;
    private OnHitHandler onHit;
    private DamageModifier damageModifier;
    /// <summary>
    /// Running total of damagePerKill, added once for each enemy hit since the last attack.
    /// </summary>
    private int dmgTotal;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        atk = mono.GetComponent<AttackHandler>();
        onHit = mono.GetComponent<OnHitHandler>();
        dmgGroup = onHit.damageGroup;
        damageModifier = Instantiate(blankMod);
        damageModifier.damage = 0;
        dmgGroup.conditionalMods.Add(damageModifier);
        dmgTotal = 0;
        atk.onAttack += ReplaceDamageMod;
        onHit.onEnemyHit += IncrementDamage;
    }

    void ReplaceDamageMod(Enemy e)
    {
        // Hands the accumulated total to the modifier and restarts counting. For example,
        // damagePerKill 2 with three hits sets damage to 6; an attack with no hits before it sets
        // 0.
        damageModifier.damage = dmgTotal;
        dmgTotal = 0;
    }

    void IncrementDamage()
    {
        dmgTotal += damagePerKill;
    }

    private void OnDestroy()
    {
        atk.onAttack -= ReplaceDamageMod;
        // Unsubscribes both handlers when this object is destroyed.
        onHit.onEnemyHit -= IncrementDamage;
    }
}
