using UnityEngine;

/// <summary>
/// Static-batches everything under root when the scene starts, so those objects should not move
/// afterwards.
/// </summary>
public class StaticGameobjectBatcher : MonoBehaviour
{
    public GameObject root;
    
    void Start()
    {
        SetStaticObjects();
    }

    private void SetStaticObjects()
    {
        StaticBatchingUtility.Combine(root);
    }
}
