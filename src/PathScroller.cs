/*
 * Scrolls the line material's base texture along X at speed units per second of game time;
 * Time.time makes the offset absolute rather than accumulated.
 */
using UnityEngine;

public class PathScroller : MonoBehaviour
{
    public float speed;

    private float x;

    private LineRenderer lineRenderer;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>(); 
    }

    void Update()
    {
        lineRenderer.material.SetTextureOffset("_BaseMap", Vector2.right * Time.time * speed);
    }
}
