/*
 * Swaps a skinned mesh's materials between a near set and a far set, based on how close the mouse
 * cursor is in screen pixels to this object's projected position. Start caches the main camera and
 * starts a coroutine that runs the check every fifth frame and calls SetNear or SetFar. Those two
 * methods assign materials only when the near/far state flips, and the state starts out as far.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class ChangeMaterialOnHover : MonoBehaviour
{
    public SkinnedMeshRenderer ren;
    public Material[] nearMats, farMats;
    public float changeDist;

    Camera cam;
    bool isNear;


    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        StartCoroutine(UpdateLoop());
    }

    IEnumerator UpdateLoop(){
        while (true){

            // The Vector2 conversion drops the depth value, so the distance is measured purely in
            // screen pixels against changeDist.
            Vector2 screenPos = cam.WorldToScreenPoint(transform.position);
            Vector2 mousePos = Mouse.current.position.ReadValue();

            if (Vector2.Distance(screenPos, mousePos) < changeDist){
                SetNear();
            }
            else{
                SetFar();
            }

            // Yielding five times spaces the projection and material checks five frames apart
            // instead of running them every frame.
            for(int i = 0; i < 5; i++){
                yield return null;
            }
        }
    }

    void SetNear(){
        if (isNear) return;

        ren.materials = nearMats;
        isNear = true;
    }

    void SetFar(){
        if (!isNear) return;

        ren.materials = farMats;
        isNear = false;
    }

}
