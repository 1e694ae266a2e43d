/*
 * Swaps the material arrays of an optional mesh renderer and an optional skinned mesh renderer
 * between the normal and event sets; a renderer left empty is skipped.
 */
using UnityEngine;

public class EventMaterialSwitcher : EventSwitcher
{
    public MeshRenderer ren;
    public SkinnedMeshRenderer skinnedRen;

    public Material[] normalMats;
    public Material[] eventMats;

    protected override void SetEvent()
    {

        if (ren != null)
        {
            ren.materials = eventMats;
        }

        if (skinnedRen != null)
        {
            skinnedRen.materials = eventMats;
        }
    }

    protected override void SetNormal()
    {

        if (ren != null)
        {
            ren.materials = normalMats;
        }

        if (skinnedRen != null)
        {
            skinnedRen.materials = normalMats;
        }
    }

}
