/*
 * Base for modifier-sorting components: AddModifier and RemoveModifier run the subclass handler
 * first, then raise onModifierChange so listeners see the updated state.
 */
using UnityEngine;

public abstract class ModifierGroup : MonoBehaviour
{
    public abstract void HandleNewModifier(Modifier mod);
    public abstract void HandleModifierRemoval(Modifier mod);

    public event System.Action onModifierChange;

    public void AddModifier(Modifier mod)
    {
        HandleNewModifier(mod);
        onModifierChange?.Invoke();
    }

    public void RemoveModifier(Modifier mod)
    {
        HandleModifierRemoval(mod);
        onModifierChange?.Invoke();
    }
}
