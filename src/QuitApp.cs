/*
 * Exposes Application.Quit as a public method for callers such as UI buttons; the call has no
 * effect in the editor.
 */
using UnityEngine;

public class QuitApp : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
