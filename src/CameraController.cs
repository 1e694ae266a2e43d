/*
 * Moves a rig transform over a ground plane at height zero and sets the zoom offset of a child
 * camera. Start finds where the screen corners hit that plane to set the unzoomed bounds, then
 * subscribes the drag and zoom actions. Input callbacks only write target values (newPosition,
 * newZoom, newRotation), and Update eases the transforms toward them with unscaled time, so the
 * camera keeps moving when the time scale is zero. Dragging pans only while the camera's local
 * height is below zoomedThreshold; above it the rig returns to its start. CheckBounds pulls
 * newPosition back so the visible ground stays inside the active bounds.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CameraController : MonoBehaviour
{
    public Transform followTransform;
    public Transform cameraTransform;
    public float movementSpeed;
    public float zoomSpeed;
    public float rotationAmount;
    public Vector3 zoomAmount;

    [Space]
    public float minZoom;
    public float maxZoom;
    private Quaternion newRotation;
    private Vector3 newZoom;

    Vector3 dragStartPosition;
    Vector3 dragCurrentPosition;

    Camera mainCam;

    Controls controls;

    bool dragging;

    /// <summary>
    /// Each bounds pair holds the minimum in x and the maximum in y. Start overwrites the unzoomed
    /// pair from the view at launch, and the zoomed pair is used as set in the inspector.
    /// </summary>
    public Vector2 cameraBoundsX;
    public Vector2 cameraBoundsZ;
    public Vector2 cameraBoundsZoomedX;
    public Vector2 cameraBoundsZoomedZ;

    public Vector3 topRight;
    public Vector3 bottomLeft;

    public Vector3 newPosition;
    public bool isZoomed;
    public float zoomedThreshold;

    public float zoomResetAmt;
    Vector3 originalPos;
    bool zoomingOut;
    private void Awake()
    {
        controls = InputManager.inputActions;
    }
    private void Start()
    {
        newPosition = transform.position;
        originalPos = transform.position;
        newRotation = transform.rotation;
        newZoom = cameraTransform.localPosition;
        mainCam = Camera.main;

        // Rays through the corner pixels hit the y = 0 plane: the bottom-left pixel gives the
        // minima and the top-right pixel the maxima of the visible ground.
        Plane plane = new Plane(Vector3.up, Vector3.zero);
        Ray topRightRay = mainCam.ScreenPointToRay(new Vector2(mainCam.pixelWidth, mainCam.pixelHeight));
        Ray bottomLeftRay = mainCam.ScreenPointToRay(Vector2.zero);

        if (plane.Raycast(topRightRay, out var entry))
        {
            topRight = topRightRay.GetPoint(entry);
        }

        if (plane.Raycast(bottomLeftRay, out entry))
        {
            bottomLeft = bottomLeftRay.GetPoint(entry);
        }
        cameraBoundsX.x = bottomLeft.x;
        cameraBoundsX.y = topRight.x;

        cameraBoundsZ.x = bottomLeft.z;
        cameraBoundsZ.y = topRight.z;

        // Both performed and canceled go to OnDrag, so a press starts a drag and a release ends
        // it; OnDestroy removes the same three handlers.
        controls.CameraMovement.MoveCamera.performed += OnDrag;
        controls.CameraMovement.MoveCamera.canceled += OnDrag;
        controls.CameraMovement.ZoomCamera.performed += OnZoom;
    }

    private void Update()
    {
        // Zoom state comes from the camera's actual local height, not the target, so it flips only
        // when the zoom lerp crosses the threshold.
        isZoomed = cameraTransform.localPosition.y < zoomedThreshold;

        if (dragging && isZoomed)
        {
            Drag();
        }

        HandleMovementInput();
    }
    void OnDrag(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            dragging = true;
            StartDrag();
        }

        else if (ctx.canceled)
        {
            dragging = false;
        }
    }
    void StartDrag()
    {
        Plane plane = new Plane(Vector3.up, Vector3.zero);
        var ray = mainCam.ScreenPointToRay(Mouse.current.position.ReadValue());

        if (plane.Raycast(ray, out var entry))
        {
            dragStartPosition = ray.GetPoint(entry);
        }
    }
    /// <summary>
    /// Keeps the ground point first grabbed under the cursor. For example, grabbed at x = 5 and now
    /// under x = 7 with the rig at x = 0, newPosition.x is -2. Clearing zoomingOut lets a drag cut
    /// off a zoom-out glide.
    /// </summary>
    void Drag()
    {
        zoomingOut = false;
        Plane plane = new Plane(Vector3.up, Vector3.zero);
        var ray = mainCam.ScreenPointToRay(Mouse.current.position.ReadValue());

        if (plane.Raycast(ray, out var entry))
        {
            dragCurrentPosition = ray.GetPoint(entry);
            newPosition = transform.position + dragStartPosition - dragCurrentPosition;
        }
    }
    void OnZoom(InputAction.CallbackContext ctx)
    {

        // Zoom input is ignored while paused, while the upgrade tree panel is open and while the
        // pointer is over UI.
        if (Time.timeScale == 0) return;
        if (UpgradeTreePanel.I.panel.gameObject.activeSelf == true) return;
        if (ClickDetector.IsPointerOverUIObject(controls)) return;
        float zoomDir = ctx.ReadValue<float>();
        
        newZoom += zoomDir * zoomAmount;

        newZoom.y = Mathf.Clamp(newZoom.y, minZoom, maxZoom);

        // Setting z to minus y keeps the camera on a fixed diagonal, as far back as it is high.
        newZoom.z = -newZoom.y;

        // t gives the height's place between the limits: minZoom 10, maxZoom 30 and y 20 give t =
        // 0.5.
        float t = (newZoom.y - minZoom) / (maxZoom - minZoom);

        // Any input below 1, zooming out included, moves the target toward the start in proportion
        // to t, so at maxZoom it aims fully at originalPos. zoomingOut makes HandleMovementInput
        // glide there instead of snapping.
        if(zoomDir < 1)
        {
            newPosition = Vector3.Lerp(transform.position, originalPos, t);
            zoomingOut = true;
            return;
        }
        zoomingOut = false;
    }
    void OnRotate(InputAction.CallbackContext ctx)
    {
        newRotation *= Quaternion.Euler(Vector3.up * ctx.ReadValue<float>());
    }
    void HandleMovementInput()
    {
        // While zoomed, the rig moves first and CheckBounds then corrects newPosition from the
        // view at that spot. The rig then moves again toward the corrected target in the same
        // frame.
        if(isZoomed)
        {
            if(zoomingOut)
            {
                transform.position = Vector3.Lerp(transform.position, newPosition, Time.unscaledDeltaTime * movementSpeed);
                CheckBounds();
                transform.position = Vector3.Lerp(transform.position, newPosition, Time.unscaledDeltaTime * movementSpeed);
                // Within 0.1 units the glide ends, and later frames snap straight to newPosition.
                if(Vector3.Distance(transform.position, newPosition) < 0.1f)
                {
                    zoomingOut = false;
                }
            }
            else
            {
                transform.position = newPosition;
                CheckBounds();
                transform.position = newPosition;
            }
        }
        else
        {
            // Above the zoom threshold, any panning is undone by easing back to the start
            // position.
            newPosition = originalPos;
            transform.position = Vector3.Lerp(transform.position, newPosition, Time.unscaledDeltaTime * movementSpeed);
        }

        // Rotation eases at half the movement rate; newRotation changes only through OnRotate and
        // InitializeCameraPosition.
        transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.unscaledDeltaTime * movementSpeed * 0.5f);
        cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, newZoom, Time.unscaledDeltaTime * zoomSpeed);
    }

    /// <summary>
    /// Each edge past its bound shifts newPosition by the overshoot, measured from the current
    /// position: topRight.x 12 against a maximum of 10, with the rig at x 3, gives newPosition.x =
    /// 1. Only x and z change, and the result reports whether any edge went past its bound.
    /// </summary>
    bool CheckBounds()
    {
        Plane plane = new Plane(Vector3.up, Vector3.zero);
        Ray topRightRay = mainCam.ScreenPointToRay(new Vector2(mainCam.pixelWidth, mainCam.pixelHeight));
        Ray bottomLeftRay = mainCam.ScreenPointToRay(Vector2.zero);
        plane.Raycast(topRightRay, out var entry);
        topRight = topRightRay.GetPoint(entry);

        plane.Raycast(bottomLeftRay, out entry);
        bottomLeft = bottomLeftRay.GetPoint(entry);

        var cameraBoundsRefX = cameraBoundsX;
        var cameraBoundsRefZ = cameraBoundsZ;

        bool reachedBound = false;

        if (isZoomed)
        {
             cameraBoundsRefX = cameraBoundsZoomedX;
             cameraBoundsRefZ = cameraBoundsZoomedZ;
        }

        if (topRight.x > cameraBoundsRefX.y)
        {
            newPosition.x = transform.position.x - (topRight.x - cameraBoundsRefX.y);
            reachedBound = true;
        }
        if (bottomLeft.x < cameraBoundsRefX.x)
        {
            newPosition.x = transform.position.x + (cameraBoundsRefX.x - bottomLeft.x);
            reachedBound = true;
        }
        if (topRight.z > cameraBoundsRefZ.y)
        {
            newPosition.z = transform.position.z - (topRight.z - cameraBoundsRefZ.y);
            reachedBound = true;
        }
        if (bottomLeft.z < cameraBoundsRefZ.x)
        {
            newPosition.z = transform.position.z + (cameraBoundsRefZ.x - bottomLeft.z);
            reachedBound = true;
        }
        return reachedBound;
    }

    public void InitializeCameraPosition()
    {
        newRotation = Quaternion.Euler(0, 15f, 0);
    }

    private void OnDestroy()
    {
        controls.CameraMovement.MoveCamera.performed -= OnDrag;
        controls.CameraMovement.MoveCamera.canceled -= OnDrag;
        controls.CameraMovement.ZoomCamera.performed -= OnZoom;
    }
}
