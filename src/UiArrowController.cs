/*
 * Keeps an arrow stretched between two transforms each frame using either the valid or the invalid
 * renderer. EnableController sets the ends and activates the object, SetMode picks the active
 * renderer, and DisableController deactivates the object.
 */
using UnityEngine;

public class UiArrowController : MonoBehaviour
{
    public Transform startTransform;
    public Transform endTransform;
    public ArrowRenderer validRenderer;
    public ArrowRenderer invalidRenderer;

    private void Update()
    {
        if (startTransform == null || endTransform == null)
        {
            return;
        }

        // Only one renderer is updated per frame; if both are active, the valid one is used.
        if (validRenderer.gameObject.activeSelf)
        {
            validRenderer.SetPositions(startTransform.position, endTransform.position);
        }
        else if (invalidRenderer.gameObject.activeSelf)
        {
            invalidRenderer.SetPositions(startTransform.position, endTransform.position);
        }
    }

    public void EnableController(Transform start, Transform end)
    {
        startTransform = start;
        endTransform = end;
        gameObject.SetActive(true);
    }

    public void DisableController()
    {
        gameObject.SetActive(false);
    }

    public void SetMode(bool valid)
    {
        validRenderer.gameObject.SetActive(valid);
        invalidRenderer.gameObject.SetActive(!valid);
    }
}
