/*
 * Lays out the direct children in one row along local x, spaced paddingX apart, when run from the
 * component's context menu.
 */
using UnityEngine;

namespace AllIn1SpriteShader
{
    public class DemoRepositionExpositor : MonoBehaviour
    {
        [SerializeField] private float paddingX = 10;

        [ContextMenu("RepositionExpositor")]
        private void RepositionExpositor()
        {
            int i = 0;
            Vector3 pos = Vector3.zero;
            foreach (Transform t in transform)
            {
                // Child n goes to x = n * paddingX, so the third child sits at 20 with the default
                // padding, and y and z are 0.
                pos.x = i * paddingX;
                t.localPosition = pos;
                i++;
            }
        }
    }
}
