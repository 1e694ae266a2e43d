/// <summary>
/// This marker effect changes no stats: while it is present it only shows the cursed VFX set.
/// </summary>
public class CursedEffect : Effect
{
    public CursedEffect(Enemy _targetEnemy, float _timeLeft)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;

        vfxSet = VFXFactory.I.cursedSet;
    }

    public override void HandleEffect()
    {
        
    }

    public override void EndEffect()
    {

    }
}
