/*
 * A tutorial action that shows or hides one entry of the tutorial spirit bar, the child at
 * spiritIndex; setTo defaults to showing it.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Enable Spirit", menuName = "Tutorial/Actions/Enable Spirit")]
public class EnableSpirit : TutorialAction
{
    public int spiritIndex;
    public bool setTo = true;
    public override void DoAction()
    {
        TutorialDirector.I.spiritBar.GetChild(spiritIndex).gameObject.SetActive(setTo);
    }
}
