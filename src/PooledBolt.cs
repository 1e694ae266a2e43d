using UnityEngine;

/// <summary>
/// Pooled lightning bolt: a line between two objects that follows them until it times out.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class PooledBolt : PooledMonoBehaviour
{
    [SerializeField] private float duration = 0.25f;

    private LineRenderer line;
    private Transform from;
    private Transform to;
    private float elapsed;

    void Awake()
    {
        line = GetComponent<LineRenderer>();
    }

    /// <summary>
    /// Called on the prefab; plays a pooled copy from one object to the other.
    /// </summary>
    public void Play(GameObject start, GameObject end)
    {
        PooledBolt bolt = Get<PooledBolt>(true);
        bolt.from = start.transform;
        bolt.to = end.transform;
        bolt.elapsed = 0;
        bolt.DrawLine();
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // The bolt ends early when either end goes back to its pool.
        if (elapsed > duration || from == null || to == null || !from.gameObject.activeInHierarchy || !to.gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            return;
        }
        DrawLine();
    }

    private void DrawLine()
    {
        transform.position = from.position;
        line.positionCount = 2;
        line.SetPosition(0, from.position);
        line.SetPosition(1, to.position);
    }
}
