/*
 * Keeps a list of animated radial-mask items and, every frame, advances each one and copies its
 * current values into the controller's shader arrays. Items enter through AddItem, up to the
 * controller's count, and leave once their Animate call returns false. The list index is the slot
 * index written in every shader array, so item i fills slot i of each array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AmazingAssets.DynamicRadialMasks
{
    public class DRMAnimatableObjectsPool : MonoBehaviour
    {
        public DRMController drmController;

        [HideInInspector]
        public List<DRMAnimatableObject> drmAnimatableObjects;


        // Start is called before the first frame update
        void Start()
        {
            drmAnimatableObjects = new List<DRMAnimatableObject>();
        }

        // Update is called once per frame
        void Update()
        {
            // Without a controller or a list, the frame is skipped and no shader data is reset or
            // written.
            if (drmController == null || drmAnimatableObjects == null)
                return;

            drmController.ResetShaderData();

            // Walking backwards lets RemoveAt(i) shift only items already visited, so no item is
            // skipped; with 3 items where item 1 finishes, items 2 and 1 are handled before index
            // 0.
            for (int i = drmAnimatableObjects.Count - 1; i >= 0; i--)
            {
                // Animate advances the item by the frame time and returns false once the item has
                // finished.
                if (drmAnimatableObjects[i].Animate(Time.deltaTime))
                {
                    drmController.shaderData_Position[i] = drmAnimatableObjects[i].position;
                    drmController.shaderData_Radius[i] = drmAnimatableObjects[i].currentRadius;
                    drmController.shaderData_Intensity[i] = drmAnimatableObjects[i].currentIntensity;
                    drmController.shaderData_NoiseStrength[i] = drmAnimatableObjects[i].currentNoiseStrength;
                    drmController.shaderData_EdgeSize[i] = drmAnimatableObjects[i].currentEdgeSize;
                    drmController.shaderData_RingCount[i] = drmAnimatableObjects[i].currentRingCount;
                    drmController.shaderData_Phase[i] = drmAnimatableObjects[i].currentPhase;
                    drmController.shaderData_Frequency[i] = drmAnimatableObjects[i].currentFrequency;
                    drmController.shaderData_Smooth[i] = drmAnimatableObjects[i].currentSmooth;
                }
                else
                {
                    // A finished item is dropped, so the items after it move down one slot next
                    // frame.
                    drmAnimatableObjects.RemoveAt(i);
                }
            }
        }

        public void AddItem(Vector3 position, DRMAnimatableObject item)
        {
            // Creates the list if AddItem runs while it is still null.
            if (drmAnimatableObjects == null)
                drmAnimatableObjects = new List<DRMAnimatableObject>();

            // Once the list holds drmController.count items, further items are ignored without
            // notice; the stored entry is a new object built from the template and hit position.
            if (drmAnimatableObjects.Count < drmController.count)
                drmAnimatableObjects.Add(new DRMAnimatableObject(item, position));
        }
    }
}
