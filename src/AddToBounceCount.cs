/*
 * Adds bounceCount to the tower's projectile bounces, and RemoveModifier takes the same amount
 * back.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Add to Bounce Count")]
public class AddToBounceCount : TowerModifier, IRemoveableTowerMod
{
    public int bounceCount;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        ProjectileHandler handler = mono.GetComponent<ProjectileHandler>();
        // While bounces are locked, the amount goes through AddRawBounce instead of the field.
        if (handler.bounceIsLocked) handler.AddRawBounce(bounceCount);
        else handler.bounceCount += bounceCount;
    }

    public void RemoveModifier(MonoBehaviour mono)
    {
        ProjectileHandler handler = mono.GetComponent<ProjectileHandler>();
        // Removal always subtracts from the bounceCount field, whichever path the addition took.
        handler.bounceCount -= bounceCount;
    }
}
