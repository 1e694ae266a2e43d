/*
 * Lists the ways a lightning bolt can animate, with fixed integer values.
 */
namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None = 0,
        Random = 1,
        Loop = 2,
        PingPong = 3
    }
}
