/*
 * Opens the url set in the inspector through Application.OpenURL when OpenUrl is called.
 */
using UnityEngine;

public class UrlOpener : MonoBehaviour
{
    public string url;

    public void OpenUrl()
    {
        Application.OpenURL(url);
    }
}
