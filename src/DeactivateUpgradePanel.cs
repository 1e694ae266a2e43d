/*
 * A tutorial action that closes the upgrade panel by calling DeactivatePanel on UpgradePanel.I.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Deactivate Upgrade Panel", menuName = "Tutorial/Actions/Deactivate Upgrade Panel")]
public class DeactivateUpgradePanel : TutorialAction
{
    public override void DoAction()
    {
        UpgradePanel.I.DeactivatePanel();
    }
}
