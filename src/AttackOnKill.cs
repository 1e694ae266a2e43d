/*
 * Makes the tower attack again each time its on-hit handler reports a kill.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Attack on Kill")]
public class AttackOnKill : TowerModifier
{
    /// <summary>
    /// Set when the mod is applied; Attack depends on it.
    /// </summary>
    AttackHandler atk;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        atk = mono.GetComponent<AttackHandler>();
        mono.GetComponent<OnHitHandler>().onKill += Attack;
    }
    void Attack(Enemy e)
    {
        atk.Attack();
    }
}
