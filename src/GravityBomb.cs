/*
 * Pulls enemies onto the hex tile nearest a chosen target and damages them together when the pull
 * ends. Cast picks the target, moves a trigger object to that tile and starts the Damage
 * countdown. While the countdown runs, the trigger object calls PullEnemy for each enemy that
 * enters; PullEnemy moves the enemy toward the tile and records it. At the end, every recorded
 * enemy takes bombDamage, the record is emptied and the trigger object is switched off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "New Ability", menuName = "Abiilties/Gravity Bomb")]
public class GravityBomb : Ability, IUniqueModifier
{
    public float radius;
    public float pullTime;
    public int bombDamage;
    public GameObject colliderPf;
    private GravityBombPuller bombPuller;
    public VFX gravBombVFX;
    private HexTile bombTile;
    private float pullTimeLeft;
    private Vector3 vfxOffset = new Vector3(0, 2f, 0);
    private List<Enemy> enemiesPulled = new List<Enemy>();
    private TargetingHandler myTargetingHandler;

    public override bool Cast(List<Enemy> enemies, Vector3 origin, AbilityCaster parentCaster)
    {
        if(enemies.Count == 0) return false;
        if(myTargetingHandler == null)
        {
            GetReferences(parentCaster);
        }
        // Fails when every enemy in range is a flier that cannot be targeted by everyone.
        if (!EnemiesCanBeTargeted(enemies))
        {
            return false;
        }
        var enemiesToTargetList = myTargetingHandler.GetTargetFrom(enemies);
        if(enemiesToTargetList.Count == 0)
        {
            return false;
        }
        origin = enemiesToTargetList[0].transform.position;
        bombTile = HexTile.GetClosestTileFrom(origin, true, true);
        if(bombPuller == null)
        {
            // The trigger object is created once as a child of the caster and reused by later
            // casts.
            bombPuller = Instantiate(colliderPf, parentCaster.transform).GetComponent<GravityBombPuller>();
            bombPuller.parentBomb = this;
        }
        bombPuller.transform.position = bombTile.transform.position;
        bombPuller.bombIsActive = true;
        bombPuller.gameObject.SetActive(true);
        parentCaster.StartCoroutine(Damage());

        gravBombVFX.Play(bombTile.transform.position + vfxOffset, pullTime + 5f);
        return true;
    }

    private IEnumerator Damage()
    {
        pullTimeLeft = pullTime;
        while(pullTimeLeft > 0)
        {
            yield return null;
            // Counted down each frame so PullEnemy can read the time left. An enemy that enters
            // with one second remaining is moved in one second and arrives when the bomb goes off.
            pullTimeLeft -= Time.deltaTime;
        }
        for(int i = 0; i < enemiesPulled.Count; i++)
        {
            enemiesPulled[i].health.DamageBy(bombDamage, 0, true);
        }
        enemiesPulled.Clear();
        // Clearing the tile makes later PullEnemy calls log an error and return until the next
        // cast.
        bombTile = null;
        bombPuller.bombIsActive = false;
        bombPuller.gameObject.SetActive(false);
    }

    public void PullEnemy(Enemy e)
    {
        if(bombTile == null)
        {
            Debug.LogError($"Error: Bombtile is null!");
            return;
        }
        e.movement.crowdControl.DisplaceTo(bombTile, pullTimeLeft, false);
        enemiesPulled.Add(e);
    }
    private bool EnemiesCanBeTargeted(List<Enemy> enemiesInRange)
    {
        for(int i = 0; i < enemiesInRange.Count; i++)
        {
            if(!enemiesInRange[i].stats.isFlier || enemiesInRange[i].anyCanTarget)
            {
                return true;
            }
        }
        return false;
    }
    private void GetReferences(MonoBehaviour mono)
    {
        myTargetingHandler = mono.GetComponent<TargetingHandler>();
    }
}
