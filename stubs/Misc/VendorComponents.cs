// Stand-ins for small bought components the game calls: PSMeshRendererUpdater (fits a particle
// effect to a mesh), ArrowRenderer (a UI arrow), Rulemovement (a moving-water rule) and
// SplineMesh's SplineMeshTiling. Each keeps the values it is given; nothing is drawn.
using UnityEngine;

public class PSMeshRendererUpdater : MonoBehaviour
{
    public GameObject MeshObject;

    public void UpdateMeshEffect(GameObject go) => MeshObject = go;
}

public class ArrowRenderer : MonoBehaviour
{
    public Vector3 start, end;

    public void SetPositions(Vector3 start, Vector3 end)
    {
        this.start = start;
        this.end = end;
    }
}

public class Rulemovement : MonoBehaviour { }

namespace SplineMesh
{
    public class SplineMeshTiling : MonoBehaviour
    {
        public Material material;
    }
}
