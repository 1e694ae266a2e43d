/*
 * Sets the menu header to either a localized chapter title or the shrines title. It remembers
 * which one is shown so it can redraw it in the new language when the localization event fires.
 * SetChapter inserts the chapter number into the translated template.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using I2.Loc;

public class MainMenuHeader : MonoBehaviour
{
    public TextMeshProUGUI headerTmp;
    /// <summary>
    /// The chapter that SetLast shows before any SetChapter call.
    /// </summary>
    int last = 1;

    bool shrineMode;

    void Start()
    {
        LocalizationManager.OnLocalizeEvent += SetCurrent;
    }

    public void SetChapter(int i)
    {
        headerTmp.SetText(string.Format(LocalizationManager.GetTranslation("UI.CHAPTERNUMBER"), i));
        last = i;
        shrineMode = false;
    }

    public void SetShrines()
    {
        headerTmp.SetText(LocalizationManager.GetTranslation("UI.SHRINESOFSINHEADER"));
        shrineMode = true;
    }

    public void SetLast()
    {
        SetChapter(last);
    }

    /// <summary>
    /// Runs on a language change and reapplies whichever header was last set.
    /// </summary>
    void SetCurrent()
    {
        if (shrineMode)
        {
            SetShrines();
        }
        else
        {
            SetLast();
        }
    }

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= SetCurrent;
    }
}
