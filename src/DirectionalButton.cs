/*
 * A pooled settings row whose left and right buttons step through a DirectionalSetting's options.
 * ActivateButton binds and initializes the setting, draws its title and current value, and shows
 * the row; DeactivateButton unbinds and hides it. Each click is forwarded to the setting when one
 * is bound, and then the value is redrawn.
 */
using TMPro;
using UnityEngine;

public class DirectionalButton : PooledMonoBehaviour
{
    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI currentSettingTmp;

    private DirectionalSetting mySetting;

    public void ActivateButton(DirectionalSetting setting)
    {
        mySetting = setting;

        mySetting.InitializeSettings();
        
        SetUI();

        gameObject.SetActive(true);
    }

    public void DeactivateButton()
    {
        mySetting = null;
        
        gameObject.SetActive(false);
    }

    private void SetUI()
    {
        // The title field is optional, but the current value field is always written.
        if (titleTmp != null)
        {
            titleTmp.SetText(mySetting.buttonTitle);
        }
        
        currentSettingTmp.SetText(mySetting.GetCurrentSettingStr());
    }

    public void ClickLeft()
    {
        if (mySetting != null)
        {
            mySetting.ClickLeft();
        }
        
        SetUI();
    }

    public void ClickRight()
    {
        if (mySetting != null)
        {
            mySetting.ClickRight();
        }
        
        SetUI();
    }
}
