/*
 * Base for a left/right cycling setting: ClickLeft and ClickRight step a 1-based index that wraps
 * between 1 and settingCount, then let the subclass apply the new value through HandleButtonClick.
 */
using UnityEngine;

public abstract class DirectionalSetting : MonoBehaviour
{
    public string buttonTitle;

    public int settingCount;
    protected int settingIndex;

    public void ClickLeft()
    {
        settingIndex--;
        // Stepping below 1 wraps to the last setting, so with settingCount 3 the index goes 1 → 3.
        if (settingIndex < 1)
            settingIndex = settingCount;

        HandleButtonClick();
    }


    public void ClickRight()
    {
        settingIndex++;
        if (settingIndex > settingCount)
            settingIndex = 1;

        HandleButtonClick();
    }

    public abstract void InitializeSettings();
    public abstract void HandleButtonClick();
    public abstract string GetCurrentSettingStr();
    public abstract bool IsActive();
}
