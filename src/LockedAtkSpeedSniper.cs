/*
 * Attack speed upgrade that applies two modifier copies to the tower. One adds a flat baseBonus
 * attacks per second. The other is a multiplier that scales with raw bounces above the current
 * bounce count, and it is recalculated whenever the projectile handler raises onAddRaw.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Sniper/Locked Attack Speed")]
public class LockedAtkSpeedSniper : TowerModifier, IUniqueModifier
{
    public float multiPerBonusPierce;

    public float baseBonus;
    public AttackSpeedModifier speedMod;


    UpgradeHandler myUpgradeHandler;

    ProjectileHandler myProjHandler;

    AttackSpeedGroup myAttackSpeedGroup;

    public override void HandleTowerMod(MonoBehaviour mono)
    {     
        // Copying keeps later writes off the asset. This object then holds the references for the
        // tower it was last applied to.
        speedMod = Instantiate(speedMod);

        AttackSpeedModifier modifier = Instantiate(speedMod);
        modifier.speedType = AttackSpeedType.Flat;
        modifier.attacksPerSecond = baseBonus;

        
        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();
        myUpgradeHandler.ApplyModifier(speedMod);
        myUpgradeHandler.ApplyModifier(modifier);

        myProjHandler = mono.GetComponent<ProjectileHandler>();
        myProjHandler.onAddRaw += RecalculateValue;

        myAttackSpeedGroup = mono.GetComponent<AttackSpeedGroup>();
        
        
        RecalculateValue();
    }

    private void RecalculateValue()
    {
        // For example, rawBounceVal 5 and bounceCount 1 with multiPerBonusPierce 0.1 give 4 extra
        // bounces and a multiplier of 0.4. The attack speed group is then told to recompute.
        int extraPierce = myProjHandler.rawBounceVal - myProjHandler.bounceCount;
        float amount = (multiPerBonusPierce * extraPierce);
        speedMod.multiplier = amount;
        myAttackSpeedGroup.RecalculateValue();
    }

    private void OnDestroy()
    {
        myProjHandler.onAddRaw -= RecalculateValue;
    }

}
