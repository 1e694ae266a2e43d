/*
 * Hands the assigned mesh filters to a MeshCombiner and names the result "New Mesh" each time
 * Combine is called.
 */
using UnityEngine;

public class GenericMeshCombiner : MonoBehaviour
{
    MeshCombiner meshCombiner = new MeshCombiner();
    public MeshFilter[] meshes;

    public void Combine()
    {
        meshCombiner.CombineMeshes(meshes, null, "New Mesh");
    }
}
