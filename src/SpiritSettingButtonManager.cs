using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the directional setting buttons for the selected spirit. The set always matches the
/// currently shown spirit.
/// </summary>
public class SpiritSettingButtonManager : MonoBehaviour
{
    public DirectionalButton buttonPf;
    public Transform dirButtonTransform;

    HashSet<DirectionalButton> activeDirButtons = new HashSet<DirectionalButton>();

    /// <summary>
    /// Used to add new directional buttons to the panel with specified spirits
    /// </summary>
    /// <param name="spirit"></param>
    public void HandleButtons(BuildingTile spirit)
    {
        //kill the previous buildings panel
        ClosePanel();

        //set all subsequnet spirit buttons
        for (int i = 0; i < spirit.dirSettingButtons.Count; i++)
        {
            CreateDirButton(spirit.dirSettingButtons[i]);
        }
    }

    public void ClosePanel()
    {
        foreach (var button in activeDirButtons)
        {
            button.DeactivateButton();
        }

        activeDirButtons.Clear();
    }

    /// <summary>
    /// Creates a single direciton button and adds to hashset
    /// </summary>
    /// <param name="setting"></param>
    private void CreateDirButton(DirectionalSetting setting)
    {
        // Inactive settings get no button.
        if (!setting.IsActive())
            return;

        var button = buttonPf.Get<DirectionalButton>(true);
        button.transform.SetParent(dirButtonTransform, false);
        // The fixed sibling index puts each new button at slot 4 among existing children, so later
        // buttons sit ahead of earlier ones.
        button.transform.SetSiblingIndex(4);

        button.ActivateButton(setting);
        activeDirButtons.Add(button);
    }

    public void CheckButtonCount()
    {
        Debug.Log($"ct is {activeDirButtons.Count}");
    }
}
