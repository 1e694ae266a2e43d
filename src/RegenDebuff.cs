/*
 * This scalable debuff lowers an enemy's regen per second by regenToLower while it is applied and
 * adds the same amount back on removal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Lower Regen")]
public class RegenDebuff : Debuff, IScaledDebuff
{
    public int regenToLower;
    private int defaultLower;
    public bool DefaultsAreSet { get; set; }
    public override void ApplyBuff(Enemy e)
    {
        e.health.regenHandler.regenPerSecond -= regenToLower;
    }

    public override void RemoveBuff(Enemy e)
    {
        e.health.regenHandler.regenPerSecond += regenToLower;
    }

    public void ScaleDebuff(float effectiveness)
    {
        Reset();

        // Scaling starts from the stored default each time: a default of 3 at 0.5 gives 2, because
        // 1.5 rounds to even.
        regenToLower = Mathf.RoundToInt(regenToLower * effectiveness);
    }

    public void Reset()
    {
        if (!DefaultsAreSet) GetDefaultValues();

        regenToLower = defaultLower;
    }

    public void GetDefaultValues()
    {
        defaultLower = regenToLower;
        DefaultsAreSet = true;
    }
}
