/*
 * Event mod that rolls a blessing count from bonusRange in ModIsValid and adds it through
 * TileBlesser when applied. ModIsValid must therefore run first for the rolled value to be
 * described and applied.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenuAttribute(fileName = "Get Blessings", menuName = "Event Mods/Player/Get Blessings")]
public class GetBlessingsEventMod : PlayerEventMod
{
    public Vector2 bonusRange; //X Min, Y Max

    public int bonusBlessings;

    public override string ModDesc { get { return string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.GAINBLESSINGSDESC"), bonusBlessings); } }

    public override void ApplyPlayerMod()
    {
        TileBlesser.I.AddBlessings(bonusBlessings);
    }

    public override bool ModIsValid()
    {
        // Float roll, truncated: bonusRange (2, 4) rolling 3.9 gives 3.
        bonusBlessings = (int)Random.Range(bonusRange.x, bonusRange.y);

        return true;
    }
}
