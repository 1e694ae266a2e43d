/*
 * Merges the given meshes into one new GameObject with a single material, then deactivates the
 * source objects.
 */
using UnityEngine;

public class MeshCombiner
{
    public void CombineMeshes(MeshFilter[] meshFilters, Material material, string objectName)
    {
        CombineInstance[] combines = new CombineInstance[meshFilters.Length];

        
        int i = 0;
        while (i < meshFilters.Length)
        {
            combines[i].mesh = meshFilters[i].sharedMesh;
            // Each part is baked in world space. The new object sits at the origin with an
            // identity transform, so the merged mesh shows where the parts were.
            combines[i].transform = meshFilters[i].transform.localToWorldMatrix;

            meshFilters[i].gameObject.SetActive(false);

            i++;
        }
        
        var newGo = new GameObject(objectName);
        var newMeshFilter = newGo.AddComponent<MeshFilter>();
        var meshRenderer = newGo.AddComponent<MeshRenderer>();
        meshRenderer.material = material;

        newMeshFilter.sharedMesh = new Mesh();
        newMeshFilter.sharedMesh.CombineMeshes(combines);
    }
}
