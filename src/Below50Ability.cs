/// <summary>
/// Ability run once by EnemyAbilityHandler when health reaches half or below.
/// </summary>
public abstract class Below50Ability : EnemyAbility
{
    public abstract void HandleAbility(Enemy parentEnemy);
}
