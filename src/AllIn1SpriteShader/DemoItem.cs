using UnityEngine;

namespace AllIn1SpriteShader
{
    public class DemoItem : MonoBehaviour
    {
        // Update is called once per frame
        void Update()
        {
            // Looking at a point one unit along world +Z keeps the item facing +Z whatever its
            // parent's rotation.
            transform.LookAt(transform.position+lookAtZ);
        }
        static Vector3 lookAtZ = new Vector3(0,0,1);

    }
}
