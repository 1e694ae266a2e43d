/// <summary>
/// Marks a progression reward that is applied again on a level already rewarded, instead of being
/// skipped.
/// </summary>
public interface IRetryableProgReward
{
}
