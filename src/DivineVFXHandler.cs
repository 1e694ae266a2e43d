/*
 * Plays a hit effect at a point and shows a buff effect 12 units above a transform. The buff is
 * hidden on request or when this object is destroyed.
 */
using UnityEngine;

public class DivineVFXHandler : MonoBehaviour
{
    public VFX hitVfx;
    public VFX buffVfxPf;
    VFX buffVfx;
    Vector3 buffOffset = new Vector3(0f, 12, 0f);
    public void PlayHitVfx(Vector3 pos)
    {
        hitVfx.Play(pos, 0f);
    }

    public void PlayBuff(Transform t)
    {
        // buffVfx holds only the most recently fetched instance, and DeactivateBuff hides only
        // that one.
        buffVfx = buffVfxPf.Get<VFX>(true);
        buffVfx.transform.position = t.position + buffOffset;
        buffVfx.gameObject.SetActive(true);
    }

    public void DeactivateBuff()
    {
        if (buffVfx != null)
        {
            buffVfx.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        DeactivateBuff();
    }
}
