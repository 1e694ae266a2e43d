/*
 * Plays a tower's hit effects: a main hit at a position or on enemies, an optional sub-hit on each
 * enemy in an AoE, and bonus hits. A radius above zero expands each effect. The position overloads
 * also play every bonus hit, while the enemy overloads do not.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerVfxHandler : MonoBehaviour
{
    public VFX hitVfx;
    public VFX aoeSubVfx;

    public List<VFX> bonusHits;

    public void PlayHit(Vector3 pos, float radius = 0)
    {
        
        // Returning here also skips bonus hits, so they never play without the main hit.
        if (hitVfx == null) { return; }
        var vfx = hitVfx.Play(pos, 0);
        if(radius > 0)
        {
            vfx.ExpandEffect(radius);
        }

        PlayBonusHits(pos,radius);
    }
    public void PlayHit(Enemy enemy, float radius = 0)
    {
        if (hitVfx == null) { return; }

        var vfx = hitVfx.Play(enemy.colliderModel.center, 0);
        if (radius > 0)
        {
            vfx.ExpandEffect(radius);
        }

    }
    public void PlayHit(List<Enemy> enemies, float radius = 0)
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            PlayHit(enemies[i], radius);
        }
    }
    public void PlayHit(Vector3 pos, VFX custom, float radius = 0)
    {
        // custom takes the place of hitVfx for this call but still triggers the bonus hits.
        if (custom == null) { return; }
        var vfx = custom.Play(pos, 0);
        if(radius > 0)
        {
            vfx.ExpandEffect(radius);
        }

        PlayBonusHits(pos, radius);
    }

    public void PlaySubHit(List<Enemy> enemies)
    {
        if (aoeSubVfx == null) { return; }

        for (int i = 0; i < enemies.Count; i++)
        {
            // Sub-hits play at each enemy's collider center and are never expanded.
            aoeSubVfx.Play(enemies[i].colliderModel.center, 0);
        }
    }

    void PlayBonusHits(Vector3 pos, float radius = 0)
    {
        for (int i = 0; i < bonusHits.Count; i++)
        {
            var vfx = bonusHits[i].Play(pos, 0);
            if (radius > 0)
            {
                vfx.ExpandEffect(radius);
            }
        }
        
    }
}
