/*
 * Adds a set of modifiers to the tower for one stretch of its attack cycle, counting normal and
 * special attacks alike. The counter applies modsToApply at count modApplyIndex - 1, removes them
 * at count modApplyIndex, then restarts.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Mods on Nth Attack")]
public class ModsOnNthAttack : TowerModifier, IUniqueModifier
{
    public List<Modifier> modsToApply;
    public int modApplyIndex;

    private int index = 0;
    private UpgradeHandler myUpgradeHandler;
    private AttackHandler atk;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        atk = mono.GetComponent<AttackHandler>();
        if (atk == null)
        {
            Debug.LogError("Error: No attack handler found");
            return;
        }
        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();

        atk.onAttack += IncrementCounter;
        atk.onSpecialAttack += IncrementCounter;
    }

    void IncrementCounter(Enemy e)
    {
        index++;
        // With modApplyIndex 4, attacks 1 and 2 do nothing, attack 3 applies the mods, and attack
        // 4 removes them and resets the count, so the mods are active between the third and fourth
        // attack events.
        if (index == modApplyIndex - 1)
        {
            ApplyModifiers();
        }
        else if (index == modApplyIndex)
        {
            RemoveModifiers();
            index = 0;
        }
    }

    void ApplyModifiers()
    {
        for(int i = 0; i < modsToApply.Count; i++)
        {
            myUpgradeHandler.ApplyModifier(modsToApply[i]);
        }
    }
    void RemoveModifiers()
    {
        for (int i = 0; i < modsToApply.Count; i++)
        {
            myUpgradeHandler.RemoveModifier(modsToApply[i]);
        }
    }

    private void OnDestroy()
    {
        atk.onAttack -= IncrementCounter;
        atk.onSpecialAttack -= IncrementCounter;
    }
}
