using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "New Ability", menuName = "Abiilties/Area Damage")]
public class AreaDamageAbility : Ability
{
    public int baseDamage;
    public float radius;
    public float delay;
    public bool findOriginFromEnemies;
    public VFX vfxOnSpawn;
    public VFX vfxOnDamage;
    public List<DamageModifier> conditionalDamage;
    private List<Enemy> eList = new List<Enemy>();

    public override bool Cast(List<Enemy> enemies, Vector3 origin, AbilityCaster parentCaster)
    {
        // When set, the blast centres on the first enemy and the cast fails with no enemies.
        if(findOriginFromEnemies)
        {
            if (enemies.Count == 0)
            {
                return false;
            }
            origin = enemies[0].transform.position;
        }

        parentCaster.StartCoroutine(DamageEnemies(origin));

        if (vfxOnSpawn != null)
        {
            vfxOnSpawn.Play(origin);
        }
        return true;
    }

    private IEnumerator DamageEnemies(Vector3 origin)
    {
        yield return new WaitForSeconds(delay);

        // Enemies are gathered after the delay, so it hits whatever is in the area then, not at
        // cast time. The list is cleared only now, so casts that overlap in the delay each get
        // their own enemies.
        eList.Clear();
        AreaOfEffect.GetEnemiesIn(origin, radius, eList);
        for(int i = 0; i < eList.Count; i++)
        {
            int damage = baseDamage;
            for(int j = 0; j < conditionalDamage.Count; j++)
            {
                if(conditionalDamage[j].ConditionalsFullfilled(eList[i]))
                {
                    // Every matching modifier stacks on top of the base damage.
                    damage += conditionalDamage[j].damage;
                }
            }
            eList[i].health.DamageBy(damage, 0, true);
        }
        if (vfxOnDamage != null)
        {
            vfxOnDamage.Play(origin);
        }
    }
}
