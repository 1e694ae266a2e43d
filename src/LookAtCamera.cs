/*
 * Turns this object to face the same direction as the main camera on start and on enable. It can
 * also do this every updateFrequency physics steps.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public bool setOnUpdate;
    public bool setOnEnable = true;
    public int updateFrequency = 1;

    /// <summary>
    /// Replaced with Camera.main in Start. OnEnable runs before Start, so the first enable uses the
    /// serialized value or skips if it is null.
    /// </summary>
    [SerializeField] Camera mainCam;

    int i;

    void Start()
    {
        mainCam = Camera.main;
        LookAtCam();
    }

    void LookAtCam()
    {
        if (mainCam == null)
        {
            return;
        }
        transform.LookAt(mainCam.transform);
        // Overrides the LookAt result: the object copies the camera's forward direction instead of
        // pointing at the camera's position.
        transform.rotation = Quaternion.LookRotation(mainCam.transform.forward);
    }

    void FixedUpdate()
    {
        if (setOnUpdate)
        {
            i++;
            if (i >= updateFrequency)
            {
                LookAtCam();
                // Subtracting keeps the count in step, so with updateFrequency 3 the rotation
                // updates on every third fixed step.
                i -= updateFrequency;
            }
        }
    }

    void OnEnable()
    {
        if (setOnEnable)
        {
            LookAtCam();
        }
    }
}
