using System;
using UnityEngine;

/// <summary>
/// Base for prefabs served by Pool. The Get overloads fetch an instance from this prefab's pool,
/// optionally activate it, and parent or place it. OnDestroyEvent fires each time an instance is
/// disabled, not only when it is destroyed.
/// </summary>
public class PooledMonoBehaviour : MonoBehaviour
{
    [SerializeField] private int initialPoolSize = 30;
    public int InitialPoolSize => initialPoolSize;

    public event Action OnDestroyEvent;

    protected virtual void OnDisable()
    {
        OnDestroyEvent?.Invoke();
    }
    
    public T Get<T>(bool enable = true) where T : PooledMonoBehaviour
    {
        var instance = Pool.GetPool(this).Get<T>();
        if (enable)
        {
            instance.gameObject.SetActive(true);
        }
        return instance;
    }
    
    public T Get<T>(Transform parent, bool resetTransform = false) where T : PooledMonoBehaviour
    {
        // Uses the default enable = true, so the instance is already active when it is reparented.
        var instance = Get<T>();
        instance.transform.SetParent(parent);
        if (resetTransform)
        {
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localRotation = Quaternion.identity;
        }
        return instance;
    }
    
    public T Get<T>(Transform parent, Vector3 relativePosition, Quaternion relativeRotation) where T : PooledMonoBehaviour
    {
        // Always activates the instance before applying the given local position and rotation.
        var instance = Get<T>();
        instance.transform.SetParent(parent);
        instance.transform.localPosition = relativePosition;
        instance.transform.localRotation = relativeRotation;
        return instance;
    }
    
}
