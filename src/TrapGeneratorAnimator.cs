/*
 * Animates the trapper figure when mushroom traps generate spores. Each trap added through AddTrap
 * reports its spore position, which fires the Generate trigger, turns the trapper toward that
 * spot, and plays hand, staff and generation effects. A mega trap plays only its own generation
 * effect. Update eases the trapper toward the last yaw goal every frame. OnDestroy removes the
 * subscriptions.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapGeneratorAnimator : MonoBehaviour
{
    public Animator trapperAnimator;
    public Transform trapperTransform;
    public Transform trapperHandT, trapperStaffT;
    public VFX generationVfx, megaGenerationVfx, handVfx;
    int generateHash = Animator.StringToHash("Generate");
    Quaternion newRotation;
    /// <summary>
    /// Kept only so OnDestroy can unsubscribe from each trap.
    /// </summary>
    List<MushroomTrap> traps = new List<MushroomTrap>();
    MushroomTrap megaTrap;

    void Update()
    {
        // The ease runs every frame with factor deltaTime × 3, so the trapper keeps turning toward
        // the latest generation spot.
        trapperTransform.rotation = Quaternion.Lerp(trapperTransform.rotation, newRotation, Time.deltaTime * 3f);
    }

    public void AddTrap(MushroomTrap trap)
    {
        trap.sporeGenerator.onGenerateGetTransform += AnimateGen;
        traps.Add(trap);
    }

    public void AddMegaTrap(MushroomTrap trap)
    {
        megaTrap = trap;
        // Only one mega trap is tracked, so a later call replaces the stored reference.
        megaTrap.sporeGenerator.onGenerateGetTransform += AnimateMegaGen;
    }

    void AnimateGen(Transform t)
    {
        trapperAnimator.SetTrigger(generateHash);
        Vector3 dir = t.transform.position;
        // Yaw is measured from +Z, the same way as in TowerRotator, so the trapper faces the spot
        // on the horizontal plane only.
        float angle = Mathf.Atan2(dir.x - trapperTransform.position.x, dir.z - trapperTransform.position.z) * 180 / Mathf.PI;
        newRotation = Quaternion.Euler(0f, angle, 0f);
        handVfx.Play(trapperHandT, 0);
        handVfx.Play(trapperStaffT, 0);
        generationVfx.Play(t, 0);
    }

    void AnimateMegaGen(Transform t)
    {
        megaGenerationVfx.Play(t, 0);
    }

    void OnDestroy()
    {
        for (int i = 0; i < traps.Count; i++)
        {
            traps[i].sporeGenerator.onGenerateGetTransform -= AnimateGen;
        }

        if (megaTrap != null) megaTrap.sporeGenerator.onGenerateGetTransform -= AnimateMegaGen;
    }
}
