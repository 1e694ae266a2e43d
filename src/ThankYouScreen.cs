/*
 * At start, if more real seconds than timeUntilEnable have passed since launch, shows the
 * thank-you panel and the sniper player object and animates the main panel out; otherwise nothing
 * happens.
 */
using UnityEngine;

public class ThankYouScreen : MonoBehaviour
{
    public MoveablePanel mainPanel;
    public GameObject thankYouPanel;
    public GameObject sniperPlayer;
    public float timeUntilEnable;

    void Start()
    {
        if (Time.realtimeSinceStartup > timeUntilEnable)
        {
            EnablePanel();
        }
    }

    private void EnablePanel()
    {
        thankYouPanel.SetActive(true);
        sniperPlayer.SetActive(true);
        mainPanel.AnimateOut();
    }
}
