/*
 * Holds an ordered list of spin effects and runs each one, in registration order, on a spin's hit
 * enemies. CycloneSpinHandler refers to one handler for basic spins and one for empowered spins.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmpoweredEffectHandler : MonoBehaviour
{
    private List<EmpoweredEffect> effects = new List<EmpoweredEffect>();

    public void AddEffect(EmpoweredEffect effect)
    {
        // Duplicates are not checked, so registering the same effect twice runs it twice per spin.
        effects.Add(effect);
    }

    public void HandleEmpoweredEffects(List<Enemy> enemiesHit)
    {
        for (int i =0; i < effects.Count; i++)
        {
            effects[i].HandleEffect(enemiesHit);
        }
    }

    /// <summary>
    /// Returns the first registered effect that is a T or a subclass of T, or null if none is
    /// found.
    /// </summary>
    public T GetEffect<T>() where T : EmpoweredEffect
    {
        for(int i = 0; i < effects.Count; i++)
        {
            T effect = effects[i] as T;
            if (effect != null)
            {
                return effect;
            }
        }
        return null;
    }
}
