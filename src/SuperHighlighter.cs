/*
 * Singleton marker that jumps to a tile or to a given position; disabling moves it to the world
 * origin rather than deactivating it.
 */
using UnityEngine;

public class SuperHighlighter : MonoBehaviour
{
    public static SuperHighlighter I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    public void MoveTo(HexTile tile)
    {
        transform.position = tile.transform.position;
    }

    public void MoveTo(Vector3 pos)
    {
        transform.position = pos; 
    }

    public void DisableHighlight()
    {
        transform.position = Vector3.zero;
    }
}
