/*
 * Parents a VFX under vfxTransform, keeping its local values, and centers it there.
 */
using UnityEngine;

public class VFXHandler : MonoBehaviour
{
    public Transform vfxTransform;

    public void AddVfx(VFX vfx)
    {
        vfx.transform.SetParent(vfxTransform, false);
        vfx.transform.localPosition = Vector3.zero;
    }
}
