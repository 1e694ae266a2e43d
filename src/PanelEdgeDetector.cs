/*
 * Each frame flips a panel's pivot and offset so it extends left of or below its anchor when it
 * would otherwise pass the screen's right or top edge. A 35-pixel margin is kept at each edge.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PanelEdgeDetector : MonoBehaviour
{
    public float xOffset;
    public float yOffset;
    public RectTransform myRt;

    void Update()
    {
        CheckPosition();
    }

    void OnEnable()
    {
        CheckPosition();
    }

    void CheckPosition()
    {
        Vector2 pos2 = Mouse.current.position.ReadValue();
        Vector2 pivotVec = new Vector2();
        Vector2 posVec = new Vector2();

        // Example: on a 1920-wide screen, cursor x 1700, width 200 and offset 10 give 1910 > 1885.
        // The pivot moves to the right edge and the panel sits 10 left of its anchor.
        if (pos2.x + myRt.rect.width + xOffset > Screen.width - 35)
        {
            pivotVec.x = 1;
            posVec.x = -xOffset;
        }
        else
        {
            pivotVec.x = 0;
            posVec.x = xOffset;
        }

        // Screen y grows upward, so this tests the top edge and flips the panel downward.
        if (pos2.y + myRt.rect.height + yOffset > Screen.height - 35)
        {
            pivotVec.y = 1;
            posVec.y = -yOffset;
        }
        else
        {
            pivotVec.y = 0;
            posVec.y = yOffset;
        }

        myRt.pivot = pivotVec;
        myRt.anchoredPosition = posVec;
    }
}
