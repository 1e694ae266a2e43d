/*
 * A tutorial action that returns keyboard input to its reset mode through
 * KeyboardInput.I.ResetMode.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Bless Action", menuName = "Tutorial/Actions/Reset State")]
public class ResetStateAction : TutorialAction
{
    public override void DoAction()
    {
        KeyboardInput.I.ResetMode();
    }
}
