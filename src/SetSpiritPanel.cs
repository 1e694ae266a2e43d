/*
 * A tutorial action that animates the spirit panel in when setTo is true and out when it is false,
 * through TutorialDirector.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Set Spirit Panel", menuName = "Tutorial/Actions/Set Spirit Panel")]
public class SetSpiritPanel : TutorialAction
{
    public bool setTo;
    public override void DoAction()
    {
        TutorialDirector.I.SetSpiritPanelTo(setTo);
    }
}
