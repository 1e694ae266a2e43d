// Stand-in for Unity's job system (Unity.Jobs, Unity.Collections, Unity.Burst, UnityEngine.Jobs):
// a scheduled job runs Execute over every index at once on the calling thread.
using System;

namespace Unity.Collections
{
    public enum Allocator { TempJob }

    /// <summary>A fixed-length array; copies share the same storage, as Unity's do.</summary>
    public struct NativeArray<T> : IDisposable where T : struct
    {
        T[] items;

        public NativeArray(int length, Allocator allocator) { items = new T[length]; }

        public T this[int index] { get => items[index]; set => items[index] = value; }
        public int Length => items.Length;
        public void Dispose() => items = null;
    }
}

namespace Unity.Burst
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method)]
    public class BurstCompileAttribute : Attribute { }
}

namespace Unity.Jobs
{
    public struct JobHandle
    {
        /// <summary>Jobs run when scheduled, so there is nothing left to wait for.</summary>
        public void Complete() { }
    }
}

namespace UnityEngine.Jobs
{
    using Unity.Jobs;

    public struct TransformAccess
    {
        readonly Transform transform;
        internal TransformAccess(Transform t) { transform = t; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public struct TransformAccessArray : IDisposable
    {
        Transform[] transforms;

        public TransformAccessArray(Transform[] transforms) { this.transforms = (Transform[])transforms.Clone(); }

        public int length => transforms.Length;
        public Transform this[int index] => transforms[index];
        public void Dispose() => transforms = null;
    }

    public interface IJobParallelForTransform
    {
        void Execute(int index, TransformAccess transform);
    }

    public static class IJobParallelForTransformExtensions
    {
        /// <summary>Runs Execute for every live transform of the array; null or destroyed slots are skipped.</summary>
        public static JobHandle Schedule<T>(this T jobData, TransformAccessArray transforms, JobHandle dependsOn = default)
            where T : struct, IJobParallelForTransform
        {
            for (int i = 0; i < transforms.length; i++)
                if (transforms[i] != null)
                    jobData.Execute(i, new TransformAccess(transforms[i]));
            return default;
        }
    }
}

namespace Unity.Mathematics { }

namespace UnityEngine.PlayerLoop { }
