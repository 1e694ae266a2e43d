/*
 * Fires an ability projectile from the cast origin at the first enemy in the list, aiming either
 * at the enemy itself or at the hex tile nearest the first point of its movement path. It returns
 * false and fires nothing when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenuAttribute(fileName = "New Ability", menuName = "Abiilties/Cast Projectile")]
public class CastProjectile : Ability
{
    [SerializeField] private AbilityProjectile projPf;
    public TargetingType targetingType;
    public enum TargetingType
    {
        DirectEnemy,
        TileOnEnemy
    }
    public override bool Cast(List<Enemy> enemies, Vector3 origin, AbilityCaster parentCaster)
    {
        if(enemies.Count == 0) return false;
        AbilityProjectile proj = projPf.Get<AbilityProjectile>(true);
        proj.transform.position = origin;
        switch(targetingType)
        {
            case TargetingType.DirectEnemy:
                proj.FireAt(enemies[0]);
                break;
            case TargetingType.TileOnEnemy:
                HexTile targetTile = HexTile.GetClosestTileFrom(enemies[0].movement.path[0]);
                proj.FireAt(targetTile.transform.position);
                break;
        }
        return true;
    }
}
