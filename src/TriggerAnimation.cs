/*
 * A tutorial action that fires the animTrigger trigger on the director's animator at
 * animatorIndex, an index into the list that AddAnimatedObject appends to.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Trigger Animation", menuName = "Tutorial/Actions/Trigger Animation")]
public class TriggerAnimation : TutorialAction
{
    public int animatorIndex;
    public string animTrigger;
    public override void DoAction()
    {
        TutorialDirector.I.tutorialAnimators[animatorIndex].SetTrigger(animTrigger);
    }
}
