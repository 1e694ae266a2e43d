/// <summary>
/// This effect adds bonusSouls to the enemy's soul value while it is active and subtracts the same
/// amount when it ends.
/// </summary>
public class CursedSoulValueExtra : Effect
{
    private int bonusSouls;

    public CursedSoulValueExtra(Enemy _targetEnemy, float _timeLeft, int bonus)
    {
        targetEnemy = _targetEnemy;
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        bonusSouls = bonus;
        vfxSet = null;
    }

    public override void HandleEffect()
    {
        targetEnemy.lootHandler.soulValue += bonusSouls;
    }

    public override void EndEffect()
    {
        targetEnemy.lootHandler.soulValue -= bonusSouls;
    }
}
