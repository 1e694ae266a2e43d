/*
 * Rebinds a SkinnedMeshRenderer to a different skeleton by bone name. GetBoneNames, run from the
 * context menu, records the names of the renderer's current bones in order. SetBones, which runs
 * at Awake or from the menu, looks up each name under skeletonRoot and assigns the results as the
 * renderer's bones, with skeletonRoot as the root bone. The array keeps the recorded order, so
 * each mesh bone index maps to the bone of the same name.
 */
using UnityEngine;

public class BoneSetter : MonoBehaviour
{
    // Reference to the new skeleton root object
    [SerializeField]
    private Transform skeletonRoot;
    [SerializeField]
    private string[] boneNames;
    [SerializeField]
    private Transform[] bones;
    [ContextMenu("GetBoneNames()")]
    public void GetBoneNames()
    {
        SkinnedMeshRenderer skinnedMesh = GetComponent<SkinnedMeshRenderer>();
        if (skinnedMesh == null)
        {
            // With no SkinnedMeshRenderer, the previously stored names are left unchanged.
            return;
        }

        Transform[] bones = skinnedMesh.bones;
        boneNames = new string[bones.Length];

        for (int i = 0; i < bones.Length; i++)
        {
            boneNames[i] = bones[i].name;
        }
    }

    [ContextMenu("SetBones()")]
    public void SetBones()
    {
        if (skeletonRoot == null)
        {
            Debug.LogError("Root object is not set!");
            return;
        }

        // Find and assign the bones
        bones = new Transform[boneNames.Length];
        for (int i = 0; i < boneNames.Length; i++)
        {
            // The search is depth-first and includes skeletonRoot itself. A name with no match
            // leaves a null entry at that index.
            bones[i] = skeletonRoot.FindInChildren(boneNames[i]);
        }

        SkinnedMeshRenderer skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        skinnedMeshRenderer.bones = bones;
        skinnedMeshRenderer.rootBone = skeletonRoot;
    }

    private void Awake()
    {
        SetBones();
    }
}
