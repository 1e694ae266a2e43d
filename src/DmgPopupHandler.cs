/*
 * Keeps one static instance and fills the shared damage string cache on Awake.
 */
using TMPro;
using UnityEngine;

public class DmgPopupHandler : MonoBehaviour
{
    public static DmgPopupHandler I;
    [Space]
    public DmgPopup textPrefab;

    private void Awake()
    {
        if (I == null)
        {
            I = this;
        }
        else
        {
            Destroy(gameObject);
        }
        
        // This also runs on a duplicate that is being destroyed.
        DmgPopupManager.FillStrings();
    }

    public void ShowText(string str, Vector3 startPos, Color? popupColor = null)
    {
    }
}
