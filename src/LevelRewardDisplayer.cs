/*
 * Activates itself to show a reward's sprite and translated label, and deactivates itself on
 * reset, so ShowReward also works on a hidden displayer.
 */
using TMPro;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LevelRewardDisplayer : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private TextMeshProUGUI labelTmp;

    public void ShowReward(ProgReward reward)
    {
        gameObject.SetActive(true);
        image.sprite = reward.rewardSprite;
        labelTmp.SetText(LocalizationManager.GetTranslation(reward.rewardLabel));
    }
    public void ResetDisplayer()
    {
        gameObject.SetActive(false);
    }
}
