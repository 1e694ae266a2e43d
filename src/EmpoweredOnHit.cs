/*
 * Adds an on-hit modifier to the cyclone's empoweredOnHits, so it runs on each empowered hit whose
 * conditionals pass. Modifiers marked IUniqueModifier are cloned so each tower keeps its own
 * state; others are shared as they are. Modifiers implementing IInitializedMod are initialized
 * with the tower's UpgradeHandler before being added.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered On Hit")]
public class EmpoweredOnHit : TowerModifier
{
    public OnHitModifier onHitModifier;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var spinHandler = mono.GetComponent<CycloneSpinHandler>();
        if (spinHandler == null)
        {
            Debug.LogError("Error: no spin handler found!");
            return;
        }

        OnHitModifier mod;
        if (onHitModifier is IUniqueModifier)
        {
            mod = Instantiate(onHitModifier);
        }
        else
        {
            mod = onHitModifier;
        }

        if(mod is IInitializedMod)
        {
            (mod as IInitializedMod).InitializeMod(mono.GetComponent<UpgradeHandler>());
        }

        spinHandler.empoweredOnHits.Add(mod);
    }
}
