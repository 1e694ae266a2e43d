/*
 * Deactivates its own GameObject whenever DisablePopup is called.
 */
using UnityEngine;

public class PopupDisabler : MonoBehaviour
{
    public void DisablePopup()
    {
        gameObject.SetActive(false);
    }
}
