/*
 * Raises a meteor tower's damage and attack-speed multiplier by a fixed amount for each target
 * tile that lies on any flier path. HandleTowerMod clones blank modifiers into the tower's damage
 * and speed groups and subscribes to onSetTargetTiles. Each ring change schedules a recount at end
 * of frame. The recount rebuilds the flier tile set from LureManager, counts the overlapping
 * target tiles, writes both modifiers and recalculates both groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Explosive/Buff Per Flier Tile Targeted (Meteor)")]
public class MeteorFlierBuff : TowerModifier, IUniqueModifier
{
    public int damagePerTile;
    public float attackSpeedPerTile;

    public DamageModifier blankDamage;
    public AttackSpeedModifier blankSpeed;

    private MeteorAttackHandler atkHandler;
    private DamageGroup damageGroup;
    private AttackSpeedGroup speedGroup;

    private DamageModifier damageMod;
    private AttackSpeedModifier speedMod;

    HashSet<HexTile> flierTiles = new HashSet<HexTile>();

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // Without a MeteorAttackHandler there are no target tiles to count, so it logs an error
        // and adds no modifiers.
        atkHandler = mono.GetComponent<MeteorAttackHandler>();

        if(atkHandler == null)
        {
            Debug.LogError("Error: No Meteor handler found!");
            return;
        }

        damageGroup = mono.GetComponent<DamageGroup>();
        speedGroup = mono.GetComponent<AttackSpeedGroup>();

        damageMod = Instantiate(blankDamage);
        speedMod = Instantiate(blankSpeed);

        damageGroup.AddModifier(damageMod);
        speedGroup.AddModifier(speedMod);

        atkHandler.onSetTargetTiles += DetermineBuffStats;
        flierTiles = new HashSet<HexTile>();

        DetermineBuffStats();
    }

    void DetermineBuffStats()
    {
        atkHandler.StartCoroutine(DelayedBuff());
    }
    IEnumerator DelayedBuff()
    {
        // The recount runs at end of frame, so it reads targetTiles as they stand after every
        // change made earlier in that frame.
        yield return new WaitForEndOfFrame();

        // The set is rebuilt from scratch, so tiles no longer on a path drop out. As a HashSet, it
        // merges tiles shared by several paths.
        flierTiles.Clear();

        for (int i = 0; i < LureManager.I.flierPaths.Count; i++)
        {
            AddTiles(LureManager.I.flierPaths[i]);
        }

        int overlap = 0;
        for(int i = 0; i < atkHandler.targetTiles.Count; i++)
        {
            if (flierTiles.Contains(atkHandler.targetTiles[i]))
            {
                overlap++;
            }
        }

        // Example: three overlapping tiles with attackSpeedPerTile 0.05 and damagePerTile 2 give a
        // multiplier of 0.15 and damage of 6.
        speedMod.multiplier = overlap * attackSpeedPerTile;
        damageMod.damage = overlap * damagePerTile;

        speedGroup.RecalculateValue();
        damageGroup.RecalculateValue();
    }
    private void AddTiles(EnemyPath path)
    {
        for (int i = 0; i < path.path.Count; i++)
        {
            flierTiles.Add(path.path[i]);
        } 
    }

    private void OnDestroy()
    {
        atkHandler.onSetTargetTiles -= DetermineBuffStats;
    }
}
