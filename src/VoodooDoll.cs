/*
 * An ability that picks a random enemy and shows a doll at the cast origin. After a delay it deals
 * true damage to every enemy of the picked enemy's type, or to all enemies when targetEveryEnemy
 * is set, and curses each one hit. The damage is credited to the tower's damage tracker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Ability", menuName = "Abiilties/Voodoo Doll")]
public class VoodooDoll : Ability, IUniqueModifier
{
    WaitForSeconds animWait = new WaitForSeconds(1.25f);
    public bool targetEveryEnemy;
    public int damage;
    public int maxDamage;
    public float percentHealthDamage;

    public GameObject dollObj;
    public Material dollMat;
    public VFX dmgVfx;

    CurseApplier myCurseApplier;
    TowerDamageTracker damageTracker;

    /// <summary>
    /// Elite enemies are drawn again unless targetEveryEnemy is set, for at most 300 draws. If no
    /// enemy exists or no non-elite is found, Cast returns false, so no cooldown starts.
    /// </summary>
    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        if (myCurseApplier is null)
            myCurseApplier = parentCaster.GetComponent<CurseApplier>();

        damageTracker = parentCaster.GetComponent<TowerDamageTracker>(); 

        List<Enemy> enemies = EnemyCollection.enemyCollection;

        if (enemies.Count < 1)
            return false;

        EnemyStats chosenEnemy = null;

        int inc = 0;
        do
        {
            chosenEnemy = enemies[UnityEngine.Random.Range(0, enemies.Count)].stats;

            if (chosenEnemy.isElite && !targetEveryEnemy)
                chosenEnemy = null;

            inc++;
        } while (chosenEnemy == null && inc < 300);

        if (chosenEnemy == null)
            return false;

        CreateDoll(chosenEnemy, origin, parentCaster);

        return true;
    }

    /// <summary>
    /// Damage is the flat value plus a floored share of max health, capped at maxDamage. Example:
    /// damage 10, maxHealth 500 and percentHealthDamage 0.05 give 10 + 25 = 35, which becomes 30
    /// when maxDamage is 30.
    /// </summary>
    void CastDamage(EnemyStats enemy)
    {
        List<Enemy> enemies;

        if (targetEveryEnemy)
            enemies = EnemyCollection.enemyCollection;
        else
            enemies = EnemyCollection.GetEnemiesOfType(enemy);

        for (int i = 0; i < enemies.Count; i++)
        {
            int dmgDealt = damage;

            if (percentHealthDamage > 0)
            {
                dmgDealt += Mathf.FloorToInt(enemies[i].health.maxHealth * percentHealthDamage);
            }

            if (dmgDealt > maxDamage)
                dmgDealt = maxDamage;

            enemies[i].health.TrueDamageBy(dmgDealt);
            damageTracker.IncrementDamage(dmgDealt);
            dmgVfx.Play(enemies[i].colliderModel.center);

            myCurseApplier.CurseEnemy(enemies[i]);
        }
    }

    void CreateDoll(EnemyStats enemy, Vector3 origin, AbilityCaster parentCaster)
    {
        GameObject doll = Instantiate(dollObj);
        doll.transform.position = origin;

        parentCaster.StartCoroutine(AnimateDoll(doll, enemy));
    }

    /// <summary>
    /// The doll springs to full scale over 0.25 seconds, the damage lands 1.25 seconds after the
    /// cast, and the doll is then destroyed.
    /// </summary>
    IEnumerator AnimateDoll(GameObject doll, EnemyStats enemy)
    {
        LeanTween.scale(doll, Vector3.one, 0.25f).setEaseSpring();

        yield return animWait;

        dmgVfx.Play(doll.transform.position);
        CastDamage(enemy);

        Destroy(doll);
    }
}
