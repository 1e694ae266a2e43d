using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Eases a ghost marker toward either the cursor's point on the ground plane or a fixed position,
/// and shows a valid or invalid look. While following, each frame projects the cursor onto the y=0
/// plane and moves toward it at followSpeed. SetPosition and SetPositionInvalid stop following and
/// ease to a given point at staticSpeed, while EnableFollower starts following with the invalid
/// look.
/// </summary>
public class MouseFollower : MonoBehaviour
{
    Camera mainCam;
    Vector3 dragStartPosition;
    Vector3 dragCurrentPosition;
    Vector3 newPosition;

    bool isFollowing;
    float movementTime;
    public float followSpeed;
    public float staticSpeed;

    [Space]
    public GameObject validObject;
    public GameObject invalidObject;

    void Start()
    {
        mainCam = Camera.main;
    }

    void Update()
    {
        if (isFollowing)
        {
            Plane plane = new Plane(Vector3.up, Vector3.zero);

            Ray ray = mainCam.ScreenPointToRay(Mouse.current.position.ReadValue());

            // If the ray misses the plane, for example when it is parallel to the plane or points
            // away from it, the previous target is kept.
            if (plane.Raycast(ray, out float distance))
            {
                dragCurrentPosition = ray.GetPoint(distance);
                newPosition = dragCurrentPosition;
            }

            movementTime = followSpeed;
        }
        else
        {
            movementTime = staticSpeed;
        }

        // Covers a deltaTime*movementTime fraction of the remaining gap each frame; for example, a
        // speed of 10 at 50 fps closes 20% of the gap per frame.
        transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime * movementTime);

    }

    public void SetInvalid()
    {
        isFollowing = true;

        validObject.SetActive(false);
        invalidObject.SetActive(true);
    }

    public void EnableFollower()
    {
        isFollowing = true;
        this.gameObject.SetActive(true);
        validObject.SetActive(false);
        invalidObject.SetActive(true);
    }

    public void DisableFollower()
    {
        this.gameObject.SetActive(false);
    }

    public void SetPosition(Vector3 pos)
    {
        isFollowing = false;
        newPosition = pos;

        validObject.SetActive(true);
        invalidObject.SetActive(false);
    }

    public void SetPositionInvalid(Vector3 pos)
    {
        isFollowing = false;
        newPosition = pos;

        validObject.SetActive(false);
        invalidObject.SetActive(true);
    }
}
