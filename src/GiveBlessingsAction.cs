/*
 * A tutorial action that changes the player's blessing count. Depending on mode, it either adds
 * blessingsToAdd or overwrites the count with it.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Give Blessings", menuName = "Tutorial/Actions/Give Blessings")]
public class GiveBlessingsAction : TutorialAction
{
    public enum GiveType {Add, Set}
    public GiveType mode;
    public int blessingsToAdd;
    public override void DoAction()
    {
        switch (mode)
        {
            case GiveType.Add:
                TileBlesser.I.AddBlessings(blessingsToAdd);
                break;
            case GiveType.Set:
                // Set assigns blessingsLeft directly and then calls UpdateTmp. With blessingsToAdd
                // at 3, the count becomes exactly 3 whatever it was, while Add would raise it by
                // 3.
                TileBlesser.I.blessingsLeft = blessingsToAdd;
                TileBlesser.I.UpdateTmp();
                break;
        }
    }
}
