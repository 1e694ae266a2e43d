/*
 * Singleton that writes a given string into its text field; a second instance destroys its own
 * GameObject.
 */
using TMPro;
using UnityEngine;

public class SSUI : MonoBehaviour
{
    public static SSUI I;
    public TextMeshProUGUI tmp;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    public void SetStateText(string str)
    {
        tmp.text = str;
    }
}
