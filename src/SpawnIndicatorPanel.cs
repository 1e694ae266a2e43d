/*
 * Shows a panel with runner and flier icons matching an enemy spawn type, and hides it on request.
 */
using UnityEngine;

public class SpawnIndicatorPanel : MonoBehaviour
{
    public GameObject runnerObj;
    public GameObject flierObj;

    public void ActivatePanel(SpawnType spawnType)
    {
        // Any other spawn type leaves both icons as they were and still shows the panel.
        switch (spawnType)
        {
            case SpawnType.All:
                runnerObj.SetActive(true);
                flierObj.SetActive(true);
                break;

            case SpawnType.Ground:
                runnerObj.SetActive(true);
                flierObj.SetActive(false);
                break;

            case SpawnType.Flier:
                runnerObj.SetActive(false);
                flierObj.SetActive(true);
                break;
        }

        gameObject.SetActive(true);
    }

    public void DeactivatePanel()
    {
        gameObject.SetActive(false);
    }
}
