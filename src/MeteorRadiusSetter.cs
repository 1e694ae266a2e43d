/*
 * Radius control for meteor mode: one step per unit of current range, starting at the present
 * radius, applied on click, shown only in meteor mode.
 */
using UnityEngine;

public class MeteorRadiusSetter : DirectionalSetting
{
    public MeteorAttackHandler atkHandler;

    public override string GetCurrentSettingStr()
    {
        return settingIndex.ToString();
    }

    public override void HandleButtonClick()
    {
        atkHandler.SetTargetRadius(settingIndex);
    }

    public override void InitializeSettings()
    {
        settingCount = atkHandler.rangeHandler.rangeGroup.finalValue;
        settingIndex = atkHandler.targetRadius;
    }

    public override bool IsActive()
    {
        return atkHandler.isMeteorMode;
    }
}
