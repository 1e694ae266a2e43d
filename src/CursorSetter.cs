/*
 * Replaces the cursor with a texture whose hotspot is its top-left corner, using the assigned
 * texture at start.
 */
using UnityEngine;

public class CursorSetter : MonoBehaviour
{
    public Texture2D cursorTexture;
    CursorMode cursorMode = CursorMode.Auto;

    void Start()
    {
        SetCursorTo(cursorTexture);
    }

    public void SetCursorTo(Texture2D texture)
    {
        Cursor.SetCursor(texture, Vector2.zero, cursorMode);
    }
}
