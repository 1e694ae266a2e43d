// Stand-in for Amazing Assets' Dynamic Radial Masks (the members src/AmazingAssets calls): the
// controller holds the per-mask shader values; an animatable mask grows and fades over its life.
using System;
using UnityEngine;

namespace AmazingAssets.DynamicRadialMasks
{
    public class DRMController : MonoBehaviour
    {
        public int count = 16;
        public Vector3[] shaderData_Position;
        public float[] shaderData_Radius, shaderData_Intensity, shaderData_NoiseStrength, shaderData_EdgeSize,
            shaderData_RingCount, shaderData_Phase, shaderData_Frequency, shaderData_Smooth;

        public void ResetShaderData()
        {
            shaderData_Position = new Vector3[count];
            shaderData_Radius = new float[count];
            shaderData_Intensity = new float[count];
            shaderData_NoiseStrength = new float[count];
            shaderData_EdgeSize = new float[count];
            shaderData_RingCount = new float[count];
            shaderData_Phase = new float[count];
            shaderData_Frequency = new float[count];
            shaderData_Smooth = new float[count];
        }
    }

    [Serializable]
    public class DRMAnimatableObject
    {
        public float lifeLength = 1f, radius = 1f, intensity = 1f, noiseStrength, edgeSize, ringCount = 1f, phase, frequency = 1f, smooth;
        public Vector3 position;
        public float currentRadius, currentIntensity, currentNoiseStrength, currentEdgeSize, currentRingCount, currentPhase, currentFrequency, currentSmooth;
        float age;

        public DRMAnimatableObject() { }

        public DRMAnimatableObject(DRMAnimatableObject template, Vector3 position)
        {
            lifeLength = template.lifeLength; radius = template.radius; intensity = template.intensity;
            noiseStrength = template.noiseStrength; edgeSize = template.edgeSize; ringCount = template.ringCount;
            phase = template.phase; frequency = template.frequency; smooth = template.smooth;
            this.position = position;
        }

        public void Reset()
        {
            lifeLength = radius = intensity = ringCount = frequency = 1f;
            noiseStrength = edgeSize = phase = smooth = 0f;
        }

        /// <summary>Advances the mask; false once its life is over.</summary>
        public bool Animate(float deltaTime)
        {
            age += deltaTime;
            if (age > lifeLength)
                return false;
            float t = lifeLength > 0f ? age / lifeLength : 1f;
            currentRadius = radius * t;
            currentIntensity = intensity * (1f - t);
            currentNoiseStrength = noiseStrength;
            currentEdgeSize = edgeSize;
            currentRingCount = ringCount;
            currentPhase = phase + t;
            currentFrequency = frequency;
            currentSmooth = smooth;
            return true;
        }
    }
}
