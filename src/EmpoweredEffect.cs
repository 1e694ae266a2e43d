/*
 * Base for effects that run on the enemies a cyclone spin hit. HandleTowerMod finds the
 * CycloneSpinHandler, picks the basic or empowered effect handler by spinType and registers itself
 * there. That handler later calls HandleEffect with the spin's enemy list after the spin's damage
 * is dealt.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class EmpoweredEffect : TowerModifier, IUniqueModifier
{
    public enum SpinType
    {
        Basic,
        Empowered
    }

    public SpinType spinType = SpinType.Empowered;

    protected EmpoweredEffectHandler effectHandler;
    protected CycloneSpinHandler spinHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        spinHandler = mono.GetComponent<CycloneSpinHandler>();
        if(spinHandler == null)
        {
            Debug.LogError("Error: No Cyclone Spin Handler found on this tower");
            return;
        }

        // spinType defaults to Empowered, so an effect runs only on the final spin unless it is
        // set to Basic.
        switch (spinType)
        {
            case SpinType.Basic:
                effectHandler = spinHandler.basicSpinEffectHandler;
                break;
            case SpinType.Empowered:
                effectHandler = spinHandler.empoweredEffectHandler;
                break;
        }
        effectHandler.AddEffect(this);
    }
    public abstract void HandleEffect(List<Enemy> enemiesHit);
}
