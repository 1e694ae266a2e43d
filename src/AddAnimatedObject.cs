/*
 * A tutorial action that spawns a copy of a prefab and appends its Animator to
 * TutorialDirector.tutorialAnimators, where TriggerAnimation reaches it by index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Deactivate Upgrade Panel", menuName = "Tutorial/Actions/Add Animated Object")]
public class AddAnimatedObject : TutorialAction
{
    public GameObject obj;
    public override void DoAction()
    {
        Animator anim = Instantiate(obj).GetComponent<Animator>();
        TutorialDirector.I.tutorialAnimators.Add(anim);
    }
}
