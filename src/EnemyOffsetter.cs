/*
 * Shifts a regular enemy's model sideways by a random amount between -2 and 2 on its local x axis
 * each time the enemy is enabled, leaving elites and enemies without stats centred.
 */
using System.Collections;
using UnityEngine;

public class EnemyOffsetter : MonoBehaviour
{
    Enemy myEnemyScript;
    private void Start()
    {
        myEnemyScript = GetComponent<Enemy>();
    }

    WaitForEndOfFrame frameWait = new WaitForEndOfFrame();

    private void OnEnable()
    {
        StartCoroutine(OffsetPosition());
    }
    IEnumerator OffsetPosition()
    {
        yield return frameWait;
        if (myEnemyScript.stats == null || myEnemyScript.stats.isElite)
            yield break;
        float offset = Random.Range(-2f, 2f);
        Transform col = myEnemyScript.colliderModel.transform;
        myEnemyScript.colliderModel.transform.localPosition = new Vector3(offset, col.localPosition.y, col.localPosition.z);
    }

}
