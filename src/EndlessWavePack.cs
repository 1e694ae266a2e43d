/*
 * Inspector data for one track entry: density, duration, elites, an extension of up to 50% and an
 * optional pause after it.
 */
using UnityEngine;

[System.Serializable]
public class EndlessWavePack
{
    public EndlessPackDensity density;
    public float packDuration;
    public bool includeElites;

    [Header("Overlap Settings")]
    public bool extendToNextPack;

    [Range(0f, 0.5f)]
    public float extensionPercentage;

    public bool pauseAfterThisPack;
    public float pauseDuration;
}
