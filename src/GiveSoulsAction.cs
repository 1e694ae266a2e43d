/*
 * A tutorial action that adds a fixed number of souls to ResourceManager's souls resource.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Give Souls", menuName = "Tutorial/Actions/Give Souls")]
public class GiveSoulsAction : TutorialAction
{
    public int souls;
    public override void DoAction()
    {
        ResourceManager.I.souls.Add(souls);
    }
}
