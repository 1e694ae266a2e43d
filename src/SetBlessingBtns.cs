/*
 * A tutorial action that shows or hides the director's blessing button group according to setTo.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Set Blessing Btns", menuName = "Tutorial/Actions/Set Blessing Btns")]
public class SetBlessingBtns : TutorialAction
{
    public bool setTo;
    public override void DoAction()
    {
        TutorialDirector.I.blessingBtns.SetActive(setTo);
    }
}
