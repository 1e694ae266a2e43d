/// <summary>
/// Base for abilities EnemyAbilityHandler runs when its enemy dies.
/// </summary>
public abstract class OnDeathAbility : EnemyAbility
{
    public abstract void HandleAbility(Enemy myEnemyScript);
}
