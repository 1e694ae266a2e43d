/*
 * Plays the cyclone tower's visual effects. These are full-size spins scaled by range level, small
 * spins played on a mini cyclone's transform, and hit effects at each enemy's collider center. The
 * full-size spin scale comes from rangeScaleArr, indexed by the RangeGroup's finalValue and
 * clamped to the last entry. The mini explosion effects are public so MiniCyclone can play them
 * directly.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

public class CycloneVfxHandler : MonoBehaviour
{
    public VFX spinVfx;
    public VFX empoweredVfx;
    public VFX hitVfx;
    public VFX hitEmpoweredVfx;
    [Space]
    public VFX miniSpinVfx;
    public VFX miniEmpoweredVfx;
    public VFX miniExplosionVfx;
    public VFX miniExplosionHitVfx;
    public float[] rangeScaleArr;

    private RangeGroup rangeGroup;

    private void Awake()
    {
        rangeGroup = GetComponent<RangeGroup>();
    }

    public void PlaySpin()
    {
        VFX spin = spinVfx.Play(transform.position, 0f);

        // Only the upper bound is clamped: finalValue 5 with three entries uses index 2.
        int index = rangeGroup.finalValue;
        if (index >= rangeScaleArr.Length)
        {
            index = rangeScaleArr.Length - 1;
        }
        float scale = rangeScaleArr[index];
        spin.ExpandEffect(scale);
    }

    public void PlaySpinEmpowered()
    {
        VFX spin = empoweredVfx.Play(transform.position, 0f);

        // Same range-to-scale lookup as PlaySpin, applied to the empowered effect.
        int index = rangeGroup.finalValue;
        if (index >= rangeScaleArr.Length)
        {
            index = rangeScaleArr.Length - 1;
        }
        float scale = rangeScaleArr[index];
        spin.ExpandEffect(scale);
    }

    public void PlayMiniSpin(float radius, Transform parent)
    {
        // Plays on the given transform and expands to the mini cyclone's radius instead of a
        // range-table scale.
        miniSpinVfx.Play(parent).ExpandEffect(radius);
    }

    public void PlayMiniSpinEmpowered(float radius, Transform parent)
    {
        miniEmpoweredVfx.Play(parent).ExpandEffect(radius);
    }

    public void PlayHits(Enemy e)
    {
        hitVfx.Play(e.colliderModel.center, 0);
    }

    public void PlayHits(List<Enemy> enemiesInRange)
    {
        for(int i = 0; i < enemiesInRange.Count; i++)
        {
            PlayHits(enemiesInRange[i]);
        }
    }

    public void PlayHitsEmpowered(Enemy e)
    {
        hitEmpoweredVfx.Play(e.colliderModel.center, 0);
    }

    public void PlayHitsEmpowered(List<Enemy> enemiesInRange)
    {
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            PlayHitsEmpowered(enemiesInRange[i]);
        }
    }
}
