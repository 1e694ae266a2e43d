/*
 * Boosts an attack's damage until the first enemy hit after it. It does this through a private
 * copy of multiplierMod added to the tower's damage group.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/First Hit Multiplier")]
public class FirstHitMultiplier : TowerModifier, IUniqueModifier
{
    public float damageMultiplier;
    public DamageMultiplier multiplierMod;
    private AttackHandler atk;
    private OnHitHandler onHit;
    private DamageGroup damageGroup;

    /// <summary>
    /// Guards both handlers so the bonus is added or removed at most once per cycle. For example, a
    /// multiplier of 1 with 0.5 added reads 1.5 until the hit, then 1 again.
    /// </summary>
    private bool multiIsEnabled = false;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        multiplierMod = Instantiate(multiplierMod);
        atk = mono.GetComponent<AttackHandler>();
        onHit = mono.GetComponent<OnHitHandler>();
        damageGroup = mono.GetComponent<DamageGroup>();
        damageGroup.AddModifier(multiplierMod);
        // Reset here in case this instance was applied before.
        multiIsEnabled = false;
        atk.onAttack += EnableMultiplier;
        onHit.onEnemyHit += DisableMultiplier;
    }

    void EnableMultiplier(Enemy e)
    {
        if (multiIsEnabled) return;
        multiplierMod.damageMultiplier += damageMultiplier;
        multiIsEnabled = true;
    }
    void DisableMultiplier()
    {
        if (!multiIsEnabled) return;
        multiplierMod.damageMultiplier -= damageMultiplier;
        multiIsEnabled = false;
    }
}
