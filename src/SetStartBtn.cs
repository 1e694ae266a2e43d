/*
 * A tutorial action that shows or hides the director's start button according to setStartBtnTo.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Start Btn", menuName = "Tutorial/Actions/Set Start Btn")]
public class SetStartBtn : TutorialAction
{
    public bool setStartBtnTo;
    public override void DoAction()
    {
        TutorialDirector.I.startBtn.SetActive(setStartBtnTo);
    }
}
