/*
 * Base for modifiers that change the tower's CreateMiniCyclones effect. HandleTowerMod looks it up
 * through the EmpoweredEffectHandler, then calls the subclass's HandleMiniCycloneModification. The
 * effect therefore has to be registered before these modifiers are applied.
 */
using UnityEngine;

public abstract class ModifyMiniCyclones : TowerModifier, IUniqueModifier
{
    protected CreateMiniCyclones miniCycloneHandler;

    public abstract void HandleMiniCycloneModification();

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        miniCycloneHandler = mono.GetComponent<EmpoweredEffectHandler>().GetEffect<CreateMiniCyclones>();
        if (miniCycloneHandler == null)
        {
            Debug.LogError("Error: No mini cyclone handler found!");
            return;
        }
        HandleMiniCycloneModification();
    }
}
