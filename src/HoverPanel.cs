/*
 * Keeps this panel at the mouse cursor while it is shown, and opens or closes it through an
 * optional MoveablePanel animation.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class HoverPanel : MonoBehaviour
{
    public MoveablePanel myPanel;

    public void ActivatePanel()
    {
        // Positioned before activation so the panel does not appear at its old spot.
        transform.position = Mouse.current.position.ReadValue();
        if (myPanel != null)
            myPanel.AnimateIn();
        gameObject.SetActive(true);
    }

    public void DeactivatePanel()
    {
        if (myPanel != null)
        {
            // Deactivation is left to MoveablePanel, which turns the object off after the slide
            // only if its disableOnExit is set.
            myPanel.AnimateOut();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        transform.position = Mouse.current.position.ReadValue();
    }

    void OnEnable()
    {
        transform.position = Mouse.current.position.ReadValue();
    }
}
