/*
 * Shows the saved player level and experience in any assigned text fields, and fills an experience
 * bar with currentExp divided by maxExp; for example, 50 of 200 fills a quarter. It refreshes at
 * Start and whenever UpdateTracker is called.
 */
using TMPro;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProgLevelTracker : MonoBehaviour
{
    public TextMeshProUGUI levelTmp;
    public TextMeshProUGUI expTmp;
    public Image expBarImage;

    public float maxExp;

    [SerializeField]
    private PlayerProgData refPlayerData;

    private void Start()
    {
        UpdateTracker();
    }

    public void UpdateTracker()
    {
        PlayerProgData progData = PlayerProgLoader.LoadData(refPlayerData);

        if(levelTmp != null)
        {
            levelTmp.SetText($"{string.Format(LocalizationManager.GetTranslation("PLAYER.LEVELINDICATOR"), progData.currentLevel.ToString())}");
        }
        if(expTmp != null)
        {
            expTmp.SetText($"{progData.currentExp}");
        }
        if(expBarImage != null)
        {
            expBarImage.fillAmount = progData.currentExp / maxExp;
        }
    }
}
