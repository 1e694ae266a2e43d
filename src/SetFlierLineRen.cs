/*
 * A tutorial action that shows or hides the line drawn by the object named "Flier Path". It sets
 * the line's start and end width to 2, or to 0 to make it invisible.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Deactivate Upgrade Panel", menuName = "Tutorial/Actions/Set Flier Line Renderer")]
public class SetFlierLineRen : TutorialAction
{
    public bool setTo;
    public override void DoAction()
    {
        int width = 0;
        if (setTo) width = 2;
        GameObject.Find("Flier Path").GetComponent<LineRenderer>().startWidth = width;
        GameObject.Find("Flier Path").GetComponent<LineRenderer>().endWidth = width;
    }
}
