/*
 * Draws a red wire sphere of the given radius around the object in the editor, but only while it
 * is selected and draw is on.
 */
using UnityEngine;

public class RangeVisualizer : MonoBehaviour
{
    public float radius;
    public bool draw;
    private void OnDrawGizmosSelected()
    {
        if (draw)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, radius);
        }
    }
}
