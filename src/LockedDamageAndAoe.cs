/*
 * Turns attack speed above the tower's locked value into flat damage and AoE radius.
 * HandleTowerMod clones the two inspector modifiers, applies them, and subscribes to the attack
 * speed group's onValueRecalculated. The bonuses are written once at once and again after every
 * recalculation of speed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Forest/Locked Damage and Aoe")]
public class LockedDamageAndAoe : TowerModifier, IUniqueModifier
{
    public float damagePerBonusAps;
    public float aoePerBonusAps;

    public DamageModifier damageMod; // set in the inspector
    public AoeModifier aoeMod; // set in the inspector

    private UpgradeHandler myUpgradeHandler;
    private AttackSpeedGroup myAttackSpeedGroup;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        damageMod = Instantiate(damageMod);
        aoeMod = Instantiate(aoeMod);

        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();
        myUpgradeHandler.ApplyModifier(damageMod);
        myUpgradeHandler.ApplyModifier(aoeMod);

        myAttackSpeedGroup = mono.GetComponent<AttackSpeedGroup>();
        myAttackSpeedGroup.onValueRecalculated += RecalculateValue;
        RecalculateValue();
    }

    // recalculates the bonuses given by the tower mod
    void RecalculateValue()
    {        
        // The bonus is measured as rawAps minus lockedValue, the speed above the locked value.
        float bonusAps = myAttackSpeedGroup.rawAps - myAttackSpeedGroup.lockedValue;

        // Damage is cut toward zero but radius keeps its fraction. Example: bonus 1.3 aps with
        // damagePerBonusAps 4 gives (int)5.2 = 5, and with aoePerBonusAps 0.5 gives 0.65.
        int newDamageBonus = (int)(damagePerBonusAps * bonusAps);
        float newAoeBonus = aoePerBonusAps * bonusAps;

        damageMod.damage = newDamageBonus;
        aoeMod.radiusToAdd = newAoeBonus;
    }

    private void OnDestroy()
    {
        myAttackSpeedGroup.onValueRecalculated -= RecalculateValue;
    }
}
