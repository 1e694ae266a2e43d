/*
 * Shows one spirit stat in a UI row. SetStat stores the stat, sets the translated labels with the
 * short one in upper case, puts the same icon on every image, and then fills the values.
 * UpdateValues can be called again later to refresh only the two value texts.
 */
using System.Collections.Generic;
using TMPro;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SpiritStatItem : MonoBehaviour
{
    public TextMeshProUGUI labelShortTmp;
    public TextMeshProUGUI labelLongTmp;
    public List<Image> iconImages;
    public TextMeshProUGUI valueShortTmp;
    public TextMeshProUGUI valueLongTmp;

    private SpiritStat myStat;

    public void SetStat(SpiritStat stat)
    {
        myStat = stat;
        labelShortTmp.SetText($"{LocalizationManager.GetTranslation(stat.statLabelShort).ToUpper()}");
        labelLongTmp.SetText($"{LocalizationManager.GetTranslation(stat.statLabelLong)}");

        for(int i = 0; i < iconImages.Count; i++)
        {
            iconImages[i].sprite = stat.statIcon;
        }
        UpdateValues();
    }

    public void UpdateValues()
    {
        valueShortTmp.SetText($"{myStat.GetStatValueShort()}");
        valueLongTmp.SetText($"{myStat.GetStatValueLong()}");
    }
}
