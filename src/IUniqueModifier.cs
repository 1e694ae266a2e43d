/// <summary>
/// Marks a modifier or ability asset that keeps per-tower state, so it is cloned before it is
/// applied instead of being shared between towers.
/// </summary>
public interface IUniqueModifier
{
}
