/// <summary>
/// Concrete pooled type for objects that need no extra behaviour.
/// </summary>
public class PooledObject : PooledMonoBehaviour
{
    // empty since PooledMonoBehaviour implements everything that we need
}
