/*
 * Gives an enemy its abilities and fires them at the right moments. AddAbility copies each ability
 * asset and sorts it into the death, spawn or below-half lists, or builds an aura from it. Awake
 * wires those lists to the enemy's damage, death and movement-start events. Death and disable both
 * run ClearAbilities, which empties the lists and releases the aura.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAbilityHandler : MonoBehaviour
{
    public List<OnDeathAbility> onDeathAbilities;
    public List<OnSpawnAbility> onSpawnAbilities;
    public List<Below50Ability> below50Abilities;
    private bool hasTriggeredBelow50s;
    public EnemyAura auraPf;
    private EnemyAura myAura;

    private Enemy myEnemyScript;
    private EnemyHealth myHealthScript;

    private void Awake()
    {
        myEnemyScript = GetComponent<Enemy>();
        myHealthScript = myEnemyScript.health;
        myHealthScript.onDamage += CheckHealth;
        myHealthScript.onDeath += HandleOnDeathAbilities;
        myHealthScript.onDeath += ClearAbilities;
        myEnemyScript.movement.onMovementStart += HandleOnSpawnAbilities;
    }

    public void AddAbility(EnemyAbility ability)
    {
        if (ability == null) { return; }
        // Each enemy gets its own copy of the asset, so per-enemy state such as the stored enemy
        // or an aura's list isn't shared between enemies using the same ability.
        EnemyAbility myAbility = Instantiate(ability);
        switch (myAbility)
        {
            case OnDeathAbility deathAbility:
                onDeathAbilities.Add(deathAbility);
                break;
            case OnSpawnAbility spawnAbility:
                onSpawnAbilities.Add(spawnAbility);
                break;
            case AuraAbility auraAbility:
                CreateAura(auraAbility);
                break;
            case Below50Ability below50Ability:
                below50Abilities.Add(below50Ability);
                break;
            default:
                break;
        }
    }

    private void CreateAura(AuraAbility aura)
    {
        // Logs when an aura already exists, then still builds the new one and tracks only it.
        if (myAura != null) { Debug.LogError($"Error: {myEnemyScript} has multiple auras!"); }
        myAura = auraPf.Get<EnemyAura>(transform);
        myAura.transform.localPosition = Vector3.zero;
        myAura.InitializeAura(aura, myEnemyScript, transform);
    }
    
    private void HandleOnSpawnAbilities()
    {
        for (int i = 0; i < onSpawnAbilities.Count; i++)
        {
            onSpawnAbilities[i].HandleSpawn(myEnemyScript);
        }
    }
    
    private void HandleOnDeathAbilities()
    {
        for (int i = 0; i < onDeathAbilities.Count; i++)
        {
            onDeathAbilities[i].HandleAbility(myEnemyScript);
        }
    }

    private void CheckHealth()
    {
        if (hasTriggeredBelow50s || below50Abilities.Count == 0) { return; }
        // Example: 50 of 100 health gives exactly 0.5, which is not above half, so the abilities
        // fire; they fire only once per enable.
        if ((float)myHealthScript.currentHealth / myHealthScript.maxHealth > 0.5f) { return; }
        hasTriggeredBelow50s = true;
        HandleBelow50Abilities();
    }

    private void HandleBelow50Abilities()
    {
        for (int i = 0; i < below50Abilities.Count; i++)
        {
            below50Abilities[i].HandleAbility(myEnemyScript);
        }
    }

    private void ClearAbilities()
    {
        onDeathAbilities.Clear();
        onSpawnAbilities.Clear();
        below50Abilities.Clear();
        if (myAura == null) { return; }
        myAura.DisableAura();
        myAura.gameObject.SetActive(false);
        myAura = null;
    }
    
    private void OnEnable()
    {
        // Cleared on each enable so a re-enabled enemy can trigger its below-half abilities again.
        hasTriggeredBelow50s = false;
    }
    
    private void OnDisable()
    {
        // Also runs on death; a second call finds empty lists and a null aura, so it repeats
        // nothing.
        ClearAbilities();
    }

    private void OnDestroy()
    {
        myEnemyScript.health.onDeath -= HandleOnDeathAbilities;
        myEnemyScript.health.onDeath -= ClearAbilities;
        myEnemyScript.movement.onMovementStart -= HandleOnSpawnAbilities;
    }
}
