using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool per prefab. Hands out inactive copies, making InitialPoolSize more when it runs out,
/// and takes a copy back whenever it is disabled (PooledMonoBehaviour.OnDestroyEvent).
/// </summary>
public class Pool
{
    private static Dictionary<PooledMonoBehaviour, Pool> pools = new Dictionary<PooledMonoBehaviour, Pool>();

    private PooledMonoBehaviour prefab;
    private Queue<PooledMonoBehaviour> available = new Queue<PooledMonoBehaviour>();

    /// <summary>
    /// Returns the prefab's pool, creating and filling it on first use.
    /// </summary>
    public static Pool GetPool(PooledMonoBehaviour prefab)
    {
        if (!pools.TryGetValue(prefab, out Pool pool))
        {
            pool = new Pool { prefab = prefab };
            pool.Grow();
            pools.Add(prefab, pool);
        }
        return pool;
    }

    /// <summary>
    /// Returns an inactive copy; the caller activates it.
    /// </summary>
    public T Get<T>() where T : PooledMonoBehaviour
    {
        // Copies destroyed with their scene are dropped.
        while (available.Count > 0 && available.Peek() == null)
        {
            available.Dequeue();
        }
        if (available.Count == 0)
        {
            Grow();
        }
        return (T)available.Dequeue();
    }

    private void Grow()
    {
        for (int i = 0; i < Mathf.Max(1, prefab.InitialPoolSize); i++)
        {
            PooledMonoBehaviour copy = Object.Instantiate(prefab);
            copy.OnDestroyEvent += () => available.Enqueue(copy);
            if (copy.gameObject.activeSelf)
            {
                // Disabling raises OnDestroyEvent, which queues the copy.
                copy.gameObject.SetActive(false);
            }
            else
            {
                available.Enqueue(copy);
            }
        }
    }
}
