/*
 * Pooled effect that parents itself to a mesh at zero offset and fits its particles to that mesh.
 */
using UnityEngine;

public class HellementVfx : PooledMonoBehaviour
{
    public PSMeshRendererUpdater psUpdater;

    public void SetMesh(GameObject mesh)
    {
        transform.SetParent(mesh.transform);
        transform.localPosition = Vector3.zero;

        psUpdater.UpdateMeshEffect(mesh); 
    }
}
