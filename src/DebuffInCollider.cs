/*
 * Applies every listed debuff to each living, spawned enemy whose collider enters this trigger,
 * once per entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebuffInCollider : MonoBehaviour
{
    public List<Debuff> debuffs;

    private void ApplyDebuffs(Enemy e)
    {
        for (int i = 0; i < debuffs.Count; i++)
        {
            // The listed instances are passed as they are, with no copy made here.
            e.buffHandler.ApplyBuff(debuffs[i]);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        EnemyCollider col = other.GetComponent<EnemyCollider>();
        if (col == null || col.enemy.health.isDead || !col.enemy.movement.spawned)
            return;

        ApplyDebuffs(col.enemy);
    }
}
