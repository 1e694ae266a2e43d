// Stand-ins for small bought components the game calls: PSMeshRendererUpdater (fits a particle
// effect to a mesh), ArrowRenderer (a UI arrow), Rulemovement (a moving-water rule) and
// SplineMesh's SplineMeshTiling. Nothing is drawn.
using UnityEngine;

public class PSMeshRendererUpdater : MonoBehaviour
{
    public void UpdateMeshEffect(GameObject go) { }
}

public class ArrowRenderer : MonoBehaviour
{
    public void SetPositions(Vector3 start, Vector3 end) { }
}

public class Rulemovement : MonoBehaviour { }

namespace SplineMesh
{
    public class SplineMeshTiling : MonoBehaviour
    {
        public Material material;
    }
}
