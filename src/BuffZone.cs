/*
 * Pooled trigger sphere that applies its buff list to enemies that enter it and removes the same
 * buffs when they leave. CreateZoneAt takes a pooled instance, places it with a small random
 * horizontal offset, sizes the collider and VFX, and resets its timer. FixedUpdate then counts up
 * and disables the zone once that duration is passed, unless the zone is untimed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BuffZone : PooledMonoBehaviour
{
  public List<Buff> buffs;
  public VFX zoneVfx;
  public SphereCollider col;
  public bool isTimed = true;
  private VFX myVfx;
  private float elapsed;
  private float playLength;
  private BuffZone zone;

  private void Awake()
  {
    for (int i = 0; i < buffs.Count; i++)
    {
      // Each buff asset is replaced by its own copy, so changes to this zone's buffs do not alter
      // the shared asset.
      buffs[i] = Instantiate(buffs[i]);
    }
  }

  private void FixedUpdate()
  {
    if (!isTimed)
      return;
    // Advances by a fixed 0.02 per call, which matches seconds only while the physics step is
    // 0.02.
    elapsed += 0.02f;
    if(elapsed > playLength)
      DisableZone();
  }

  void HandleSetup(Vector3 pos,float duration, float radius)
  {
    // Offsets the zone by up to one unit on x and z, keeping its height.
    pos += new Vector3(UnityEngine.Random.Range(-1f,1f),0, UnityEngine.Random.Range(-1f,1f));
    transform.position = pos;
    col.radius = radius;
    SetDuration(duration);
    myVfx = zoneVfx.Play(pos);
    myVfx.ExpandEffect(radius);
  }
  
  public BuffZone CreateZoneAt(Vector3 pos, float duration, float radius)
  {
    // The zone field holds the pooled instance, not this one, and setup runs on that instance.
    zone = Get<BuffZone>();
    zone.HandleSetup(pos,duration,radius);
    return zone;
  }

  void SetDuration(float time)
  {
    playLength = time;
    elapsed = 0f;
  }

  public void DisableZone()
  {
    StartCoroutine(DelayedDisable());
    myVfx.StopAndDisable(0.5f);
  }

  private IEnumerator DelayedDisable()
  {
    // Moves the zone far away and shrinks its collider, so it stops overlapping enemies a frame
    // before the object is deactivated.
    transform.position = new Vector3(-1000f, -1000f, -1000f);
    col.radius = 0f;
    yield return null;
    gameObject.SetActive(false);
  }

  private void OnTriggerEnter(Collider other)
  {
    var enemy = other.GetComponent<Enemy>();
    if (enemy == null)
      return;
    for (int i = 0; i < buffs.Count; i++)
    {
      enemy.buffHandler.ApplyBuff(buffs[i]);
    }
  }

  private void OnTriggerExit(Collider other)
  {
    var enemy = other.GetComponent<Enemy>();
    if (enemy == null)
      return;
    for (int i = 0; i < buffs.Count; i++)
    {
      enemy.buffHandler.RemoveBuff(buffs[i]);
    }
  }
}
