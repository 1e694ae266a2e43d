/*
 * The skip prompt: skipping reports a victory through GameEndHandler, and cancelling destroys the
 * prompt.
 */
using UnityEngine;

public class TutorialSkipper : MonoBehaviour
{
    public void SkipTutorial()
    {
        GameEndHandler.I.HandleVictory();
    }

    public void CancelSkip()
    {
        Destroy(gameObject);
    }
}
