/*
 * A scene singleton that shows the aiming arrow while a sniper spirit's direction is chosen. Each
 * frame it casts the mouse onto the ground plane and snaps the direction from its own position to
 * the nearest 30 degrees. It then eases its rotation toward that direction. HandleAngleSet hands
 * the last snapped angle to an AngledTargetHandler. InitializeTargetSetter places the object and
 * shifts the arrow texture by range, and Start hides it until something activates it.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class SniperTargetSetter : MonoBehaviour
{
    Camera mainCam;
    Quaternion newRotation;
    public float rotationSpeed;
    public Material arrowMat;
    int angle;

    public static SniperTargetSetter I;
    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            I = this;
        }
    }

    private void Start()
    {
        mainCam = Camera.main;
        gameObject.SetActive(false);
    }

    void Update()
    {
        GetAngle();
        RotateToAngle();
    }

    void GetAngle()
    {
        // The ground plane is y = 0 facing up. If the ray misses it, the previous angle and
        // rotation stay in place.
        Plane plane = new Plane(Vector3.up, Vector3.zero);
        Ray ray = mainCam.ScreenPointToRay(Mouse.current.position.ReadValue());

        float distance;
        Vector3 worldPos;
        if (plane.Raycast(ray, out distance))
        {
            worldPos = ray.GetPoint(distance);
        }
        else
            return;

        // Atan2's radians become degrees measured from +x toward +z. The result is then rounded to
        // the nearest multiple of 30; C# % keeps the sign, which gives 40 to 30, 50 to 60 and -50
        // to -60.
        float ang = Mathf.Atan2(worldPos.z - transform.position.z, worldPos.x - transform.position.x) * 57.29578f;
        float rem = ang % 30;
        if (Mathf.Abs(rem) < 15)
        {
            ang -= rem;
        }
        else
        {
            if (ang > 0)
            {
                ang += 30f - rem;
            }
            else
            {
                ang -= 30f - Mathf.Abs(rem);                
            }
        }

        // The y angle is negated because Atan2 measures counterclockwise seen from above, while
        // Unity's y rotation turns clockwise.
        newRotation = Quaternion.Euler(new Vector3(90f, -ang, 0));
        angle = (int)ang;
    }

    public void HandleAngleSet(AngledTargetHandler handler)
    {
        handler.SetAngle(angle);
    }

    public void InitializeTargetSetter(Vector3 pos, int range)
    {
        transform.position = new Vector3(pos.x, 0f, pos.z);

        // The vertical texture offset grows with range: range 1 gives -1.2 and range 2 gives -2.0.
        float yOff = -0.4f * (1 + 2 * range);
        arrowMat.mainTextureOffset = new Vector2(-19.3f, yOff);
    }

    void RotateToAngle()
    {
        // Lerping by deltaTime times rotationSpeed eases toward the target instead of snapping to
        // it.
        transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * rotationSpeed);
    }
}
