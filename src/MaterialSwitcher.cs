/*
 * Swaps the material arrays on a set of skinned renderers, and optionally on one mesh renderer, to
 * one of three preset sets or back to a base set.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialSwitcher : MonoBehaviour
{

    public Material[] materialSet0;
    public Material[] materialSet1;
    public Material[] materialSet2;

    public Material[] baseMaterial;

    public List<SkinnedMeshRenderer> meshRenderers;
    public MeshRenderer meshRen;

    /// <summary>
    /// Index 0, 1 or 2 selects the matching material set. The same array is then assigned to every
    /// skinned renderer in the list and, when it is set, to meshRen.
    /// </summary>
    public void SwitchMaterial(int index)
    {
        Material[] materials = null;

        if (index == 0)
        {
            materials = materialSet0;
        }
        else if (index == 1)
        {
            materials = materialSet1;
        }
        else if (index == 2)
        {
            materials = materialSet2;
        }

        for(int i = 0; i < meshRenderers.Count; i++)
        {
            meshRenderers[i].materials = materials;
        }

        if(meshRen != null)
        {
            meshRen.materials = materials;
        }
    }

    /// <summary>
    /// Restores only the renderers in the list to baseMaterial. meshRen is not reset here.
    /// </summary>
    public void ResetMaterial()
    {
        for(int i = 0; i < meshRenderers.Count; i++)
        {
            meshRenderers[i].materials = baseMaterial;
        }
    }
}
