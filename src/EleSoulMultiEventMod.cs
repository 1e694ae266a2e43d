/*
 * Event mod whose ModIsValid rolls a whole-number percentage from multiRange into bonusEleMulti,
 * which ModDesc shows. ApplyPlayerMod takes no action.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Ele Soul Multiplier", menuName = "Event Mods/Player/Ele Soul Multiplier")]
public class EleSoulMultiEventMod : PlayerEventMod
{
    public Vector2 multiRange; //X Min, Y Max

    public int bonusEleMulti;

    public override string ModDesc { get { return bonusEleMulti + " % Increased elemental souls from this event"; } }

    public override void ApplyPlayerMod()
    {
        
    }

    public override bool ModIsValid()
    {
        // Float roll, truncated: multiRange (10, 20) rolling 14.8 stores 14.
        bonusEleMulti = (int)Random.Range(multiRange.x, multiRange.y);

        return true;
    }
}
