/*
 * Attaches each listed trail effect to every projectile that the ProjectileHandler on the same
 * object sets up; without a ProjectileHandler nothing is subscribed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjVfxSetter : MonoBehaviour
{
    public List<VFX> trails;
    ProjectileHandler projHandler;

    // Start is called before the first frame update
    void Start()
    {
        projHandler = GetComponent<ProjectileHandler>();
        if(projHandler != null)
        {
            projHandler.onProjSet += SetProjectileVfx;
        }
    }

    void SetProjectileVfx(Projectile proj)
    {
        for(int i = 0; i < trails.Count; i++)
        {
            ApplyVfx(trails[i], proj);
        }
    }

    void ApplyVfx(VFX vfx, Projectile proj)
    {
        if(vfx == null)
        {
            return;
        }

        // Null entries in trails are skipped; each other entry is passed to Get with the
        // projectile's transform.
        vfx.Get<VFX>(proj.transform, true);
    }

    void OnDestroy()
    {
        if(projHandler != null)
        {
            projHandler.onProjSet -= SetProjectileVfx;
        }
    }
}
