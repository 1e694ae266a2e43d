/*
 * Raises the cyclone's empoweredMultiplier for each empowered spin by percentDamagePerHit per
 * valid target in range. The onEmpoweredStart handler computes and adds the bonus. The
 * onEmpoweredEnd handler subtracts the same stored amount and clears it, which returns the
 * multiplier to its earlier value after every spin.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered damage per enemy in range")]
public class EmpDamageInRange : TowerModifier, IUniqueModifier
{
    [Header("Settings")]
    public float percentDamagePerHit;

    private CycloneSpinHandler mySpinHandler;
    private RangeHandler myRangeHandler;
    private TargetingHandler myTargetingHandler;

    private float bonusEmpoweredDamage;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mySpinHandler = mono.GetComponent<CycloneSpinHandler>();
        if (mySpinHandler == null)
        {
            Debug.LogError("Error: No spin handler found");
            return;
        }
        myRangeHandler = mono.GetComponent<RangeHandler>();
        myTargetingHandler = mono.GetComponent<TargetingHandler>();

        mySpinHandler.onEmpoweredStart += ApplyDamage;
        mySpinHandler.onEmpoweredEnd += RemoveDamage;
    }

    private float CalculateDamage()
    {
        // Four valid targets with percentDamagePerHit 0.1 add 0.4 to the multiplier.
        return myTargetingHandler.GetAllValidTargets(myRangeHandler.GetEnemies()).Count * percentDamagePerHit;
    }

    private void ApplyDamage()
    {
        bonusEmpoweredDamage = CalculateDamage();
        mySpinHandler.empoweredMultiplier += bonusEmpoweredDamage;
    }

    private void RemoveDamage()
    {
        // Subtracts the stored value rather than a recomputed one, because the enemy count can
        // change during the spin.
        mySpinHandler.empoweredMultiplier -= bonusEmpoweredDamage;
        bonusEmpoweredDamage = 0;
    }
}
