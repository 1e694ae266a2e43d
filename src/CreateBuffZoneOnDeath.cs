/*
 * When this debuff is removed from an enemy whose health reports it dead, it spawns a buff zone at
 * that enemy's position. Removal from a living enemy does nothing, and so does applying it.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Debuff", menuName = "Debuffs/Create buff zone on death")]
public class CreateBuffZoneOnDeath : Debuff
{
  public BuffZone buffZone;
  public float zoneDuration;
  public float zoneRadius;

  public override void ApplyBuff(Enemy e)
  {
  }

  public override void RemoveBuff(Enemy e)
  {
    if (!e.health.isDead)
      return;
    
    buffZone.CreateZoneAt(e.transform.position,zoneDuration,zoneRadius);
  }
}
