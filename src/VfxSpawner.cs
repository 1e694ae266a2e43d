using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repeatedly takes a pooled effect parented to this object at its local origin, keeps it active
/// for two seconds, disables it, and waits three more seconds before the next one.
/// </summary>
public class VfxSpawner : MonoBehaviour
{
    public PooledVfx pf;

    void Start()
    {
        StartCoroutine(SpawnVfx());
    }

    IEnumerator SpawnVfx()
    {
        while (true)
        {
            var i = pf.Get<PooledVfx>(transform, true);
            
            yield return new WaitForSeconds(2);
            
            i.gameObject.SetActive(false);
            
            yield return new WaitForSeconds(3);            
        }
    }
}
