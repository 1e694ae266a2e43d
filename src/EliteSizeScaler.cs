/*
 * Sets an enemy's uniform scale and animator speed from whether its stats are elite, each time the
 * object is enabled. It waits until the end of that frame and does nothing if the collider, its
 * enemy or the stats are still missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EliteSizeScaler : MonoBehaviour
{
    public float normalSize;
    public float eliteSize;

    private EnemyCollider enemyCollider;

    private EnemyAnimator animatorScript;

    private Vector3 normalScale;
    private Vector3 eliteScale;

    private void Awake()
    {
        enemyCollider = GetComponent<EnemyCollider>();
        animatorScript = GetComponent<EnemyAnimator>();
        // Both scale vectors are built once here, so later changes to normalSize or eliteSize have
        // no effect on this instance.
        normalScale = new Vector3(normalSize, normalSize, normalSize);
        eliteScale = new Vector3(eliteSize, eliteSize, eliteSize);
    }

    WaitForEndOfFrame wait = new WaitForEndOfFrame();
    IEnumerator DelayedScale()
    {
        yield return wait;

        if (enemyCollider == null || enemyCollider.enemy == null || enemyCollider.enemy.stats == null)
            yield break;

        ScaleSize(enemyCollider.enemy.stats.isElite);
        animatorScript.SetAnimatorSpeed(enemyCollider.enemy.stats.isElite);
    }

    private void ScaleSize(bool isElite)
    {
        if(isElite)
        {
            this.transform.localScale = eliteScale;
        }
        else
        {
            this.transform.localScale = normalScale;
        }
    }

    private void OnEnable()
    {
        StartCoroutine(DelayedScale());
    }
}
