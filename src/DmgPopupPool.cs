/// <summary>
/// An object pool of DmgPopup instances, with all behavior inherited from GenericObjectPool.
/// </summary>
public class DmgPopupPool : GenericObjectPool<DmgPopup>
{
    
}
