/// <summary>
/// Subclass used to fetch VFX prefabs from their pool as PooledVfx.
/// </summary>
public class PooledVfx : PooledMonoBehaviour
{ 
}
