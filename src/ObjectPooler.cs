using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;

/// <summary>
/// Singleton that creates a fixed number of deactivated instances per tagged prefab at Start and
/// hands them out by tag. SpawnFromPool takes the oldest instance, activates and places it, and
/// puts it straight back at the end of its queue, so instances are reused round-robin without being
/// returned.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler I;

    [System.Serializable]
    public class ObjPool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public List<ObjPool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    void Start()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();
        foreach (ObjPool pool in pools)
        {
            Queue<GameObject> objPool = new Queue<GameObject>();
            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objPool.Enqueue(obj);
            }

            // Duplicate tags make Dictionary.Add throw.
            poolDictionary.Add(pool.tag, objPool);
        }
    }

    public GameObject SpawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag " + tag + " doesn't exist.");
            return null;
        }

        GameObject objToSpawn = poolDictionary[tag].Dequeue();
        objToSpawn.SetActive(true);
        objToSpawn.transform.position = position;
        objToSpawn.transform.rotation = rotation;

        // Because the instance is re-enqueued at once, a pool of size 3 hands its first instance
        // out again on the fourth spawn; a pool of size 0 makes Dequeue throw.
        poolDictionary[tag].Enqueue(objToSpawn);

        return objToSpawn;
    }
}
