using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Per-type singleton pool that hands out instances of one prefab and takes them back. Get reuses a
/// queued instance, instantiating one more if the queue is empty, and activates it; ReturnToPool
/// deactivates an instance and queues it again. A second pool of the same type destroys its own
/// object in Awake.
/// </summary>
public abstract class GenericObjectPool<T> : MonoBehaviour where T : Component
{
    public static GenericObjectPool<T> I { get; private set; }
    [SerializeField]
    private T prefab;
    [SerializeField] 
    private int amountToPrewarm;

    readonly Queue<T> objects = new Queue<T>();
    
    void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
    
    public T Get()
    {
        if(objects.Count == 0)
        {
            // Grows by one on demand, so Get always succeeds, but it may instantiate during play.
            AddObjects(1);
        }

        var obj = objects.Dequeue();
        obj.gameObject.SetActive(true);
        return obj;
    }

    public T Get(Vector3 pos, Quaternion rotation)
    {
        var obj = Get();
        obj.transform.position = pos;
        obj.transform.rotation = rotation;
        return obj;
    }

    public void ReturnToPool(T objectToReturn)
    {
        objectToReturn.gameObject.SetActive(false);
        objects.Enqueue(objectToReturn);
    }
    
    private void AddObjects(int count)
    {
        for (int i = 0; i < count; i++)
        {
            var obj = Instantiate(prefab);
            obj.gameObject.SetActive(false);
            objects.Enqueue(obj);
        }
    }
}
