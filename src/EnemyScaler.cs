/// <summary>
/// Declares an empty class with no fields or behaviour.
/// </summary>
public class EnemyScaler
{
}
