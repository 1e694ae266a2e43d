/*
 * This holds an enemy's active effects, one per exact type, and counts them down on each physics
 * step. AddEffect either starts a new effect after setting its tracker, or passes the new instance
 * to the existing one of that type for reapplication. Every effect is removed on death and when
 * the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTracker : MonoBehaviour
{
    private Enemy thisEnemy;
    public List<Effect> activeEffects = new();

    public bool showEffects;

    private void Awake()
    {
        thisEnemy = GetComponent<Enemy>();
        if (thisEnemy != null)
        {
            thisEnemy.health.onDeath += ClearEffects;
        }
    }

    private void FixedUpdate()
    {
        for (int i = 0; i < activeEffects.Count; i++)
        {
            activeEffects[i].Countdown(Time.fixedDeltaTime);
        }
    }

    public void AddEffect(Effect eff, bool reapplyEffect = true)
    {

        // Matching is by exact runtime type, so a subclass and its base count as different
        // effects.
        Effect effect = GetEffect(eff);
        if (effect != null)
        {
            if (reapplyEffect)
            {
                // When reapplyEffect is false, the duplicate is simply dropped.
                effect.HandleEffectReapplication(eff);
            }

            return;
        }

        eff.tracker = this;
        activeEffects.Add(eff);
        eff.StartEffect();

    }

    public Effect GetEffect(Effect eff)
    {
        for (int i = 0; i < activeEffects.Count; i++)
        {
            if (activeEffects[i].GetType() == eff.GetType())
            {
                return activeEffects[i];
            }
        }

        return null;
    }

    public T GetEffect<T>() where T : Effect
    {
        for (int i = 0; i < activeEffects.Count; i++)
        {
            // Unlike GetEffect(Effect), this check uses is, so subclasses of T also match.
            if (activeEffects[i] is T castEffect)
            {
                return castEffect;
            }
        }

        return null;
    }

    public bool IsEffectedBy<T>()
    {
        for (int i = 0; i < activeEffects.Count; i++)
        {
            if (activeEffects[i] is T)
            {
                return true;
            }
        }

        return false;
    }

    private void ClearEffects()
    {
        // The loop runs backwards because each RemoveEffect also removes that entry from
        // activeEffects.
        for (int i = activeEffects.Count - 1; i >= 0; i--)
        {
            activeEffects[i].RemoveEffect();
        }

        activeEffects.Clear();
    }

    private void OnDisable()
    {
        // This is done only for enemies, matching Awake, where the death hook is also set only for
        // enemies.
        if (thisEnemy != null)
        {
            ClearEffects();
        }
    }
}
