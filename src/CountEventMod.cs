/*
 * Rolls a fractional bonus to monster count, hands it to WaveManager while the mod is active, and
 * sets it back to 0 when the mod is cleared.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Enemy Count Mod", menuName = "Event Mods/Enemy/Count Mod")]
public class CountEventMod : EnemyEventMod
{
    public override string ModDesc
    {
        get
        {
            // countMod is a fraction, so 0.35 shows as "35 % Increased monster count".
            return (countMod * 100f).ToString("N0") + " % Increased monster count";
        }
    }
    public Vector2 modRange;
    public float countMod;

    public override void ApplyEnemyMod()
    {
        WaveManager.I.countModifier = countMod;
    }

    public override void ClearEnemyMod()
    {
        WaveManager.I.countModifier = 0;
    }

    public override bool ModIsValid()
    {
        countMod = Random.Range(modRange.x, modRange.y);
        return true;
    }
}
