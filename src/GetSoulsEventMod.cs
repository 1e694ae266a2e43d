/*
 * Event mod that draws a soul count from MyMath.RandomGaussian over range in ModIsValid, then adds
 * it to ResourceManager souls when applied.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenuAttribute(fileName = "Get Souls", menuName = "Event Mods/Player/Get Souls")]
public class GetSoulsEventMod : PlayerEventMod
{
    public Vector2 range; //X Min, Y Max

    public int bonusSouls;

    public override string ModDesc { get { return string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.GAINSOULSDESC"), bonusSouls); } }

    public override void ApplyPlayerMod()
    {
        ResourceManager.I.souls.Add(bonusSouls);
    }

    public override bool ModIsValid()
    {
        // The int cast drops the fraction, so 12.9 becomes 12.
        bonusSouls = (int)MyMath.RandomGaussian(range.x, range.y);

        return true;
    }
}
