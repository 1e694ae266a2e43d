/*
 * Tower modifier asset carrying a newFalloff value; applying it looks up the tower's OnHitHandler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set Bounce Falloff")]
public class SetBounceFalloff : TowerModifier
{
    public float newFalloff;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        OnHitHandler handler = mono.GetComponent<OnHitHandler>();
    }
}
