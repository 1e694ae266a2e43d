/*
 * A singleton preview rig that shows a spirit through its camera objects. Every MoveTo overload
 * ends by switching the cameras on and placing the rig at a target transform plus offSet.
 * DisableCamera switches the cameras off and destroys any object that MoveTo(GameObject) spawned.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpiritPreviewCamera : MonoBehaviour
{
    public List<Transform> defaultSpiritTransforms;
    public List<GameObject> cameraGos;
    public Transform newObjTransform;
    private GameObject createdObj;

    public static SpiritPreviewCamera I;

    public Vector3 offSet;

    private void Awake()
    {
        if (I != null) { Destroy(gameObject); return; }
        I = this;
    }

    public void MoveTo(Transform t)
    {
        for (int i = 0; i < cameraGos.Count; i++)
        {
            cameraGos[i].SetActive(true);
        }
        // Resets rotation so that offSet is applied in an unrotated frame each time.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        transform.position = t.position + offSet;
    }

    public void MoveTo(BuildingTile b)
    {
        // spiritID is one-based, so spirit 1 uses defaultSpiritTransforms[0].
        MoveTo(defaultSpiritTransforms[b.spiritID - 1]);
    }

    public void MoveTo(GameObject obj)
    {
        createdObj = Instantiate(obj, newObjTransform);
        MoveTo(newObjTransform);
    }

    public void DisableCamera()
    {
        for (int i = 0; i < cameraGos.Count; i++)
        {
            cameraGos[i].SetActive(false);
        }
        if (createdObj != null)
        {
            Destroy(createdObj);
        }
    }
}
