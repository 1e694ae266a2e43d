using TMPro;
using UnityEngine;

/// <summary>
/// Singleton. A second instance destroys its own GameObject and returns before it can overwrite I.
/// </summary>
public class MessageDisplayer : MonoBehaviour
{
    public static MessageDisplayer I;
    public MoveablePanel messagePanel;
    public TextMeshProUGUI messageTmp;

    private void Awake() 
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    public void ShowMessage(string message)
    {
        messageTmp.text = message;
        messagePanel.AnimateIn();
    }

    public void DisableMessage()
    {
        messagePanel.AnimateOut();
    }
}
