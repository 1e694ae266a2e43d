// Stand-in for Unity's render pipeline types (UnityEngine.Rendering, UnityEngine.Rendering.Universal):
// a Volume's profile holds components whose parameters keep their values; QualitySettings and
// RenderSettings keep what is set. Nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static Rendering.RenderPipelineAsset renderPipeline { get; set; }
        /// <summary>
        /// Does nothing in this stub, where Unity switches the active quality level.
        /// </summary>
        public static void SetQualityLevel(int index) { }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Rendering.AmbientMode ambientMode { get; set; }
        public static Rendering.SphericalHarmonicsL2 ambientProbe { get; set; }
    }

    public static class DynamicGI
    {
        /// <summary>No lighting is computed in the stand-in.</summary>
        public static void UpdateEnvironment() { }
    }
}

namespace UnityEngine.Rendering
{
    public class RenderPipelineAsset : ScriptableObject { }

    public enum AmbientMode { Skybox, Custom = 4 }

    /// <summary>An ambient light probe; its coefficients are not used here.</summary>
    public struct SphericalHarmonicsL2 { }

    public class Volume : MonoBehaviour
    {
        public VolumeProfile profile;
    }

    public class VolumeComponent : ScriptableObject { }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        /// <summary>
        /// The overrides argument is ignored and a second component of the same type is simply
        /// added, whereas Unity's VolumeProfile sets every parameter's override state from that
        /// argument and throws if the type is already present.
        /// </summary>
        public T Add<T>(bool overrides = false) where T : VolumeComponent
        {
            T component = CreateInstance<T>();
            components.Add(component);
            return component;
        }

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = (T)components.Find(c => c is T);
            return component != null;
        }
    }

    public class VolumeParameter<T>
    {
        public VolumeParameter(T value, bool overrideState = false)
        {
            this.value = value;
            this.overrideState = overrideState;
        }

        public bool overrideState;
        public virtual T value { get; set; }

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }
    }

    public class ClampedFloatParameter : VolumeParameter<float>
    {
        readonly float min, max;
        float clamped;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.max = max;
            this.value = value;
        }

        public override float value { get => clamped; set => clamped = Mathf.Clamp(value, min, max); }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset : RenderPipelineAsset { }

    public enum DepthOfFieldMode { Off, Bokeh }

    public class DepthOfFieldModeParameter : VolumeParameter<DepthOfFieldMode>
    {
        public DepthOfFieldModeParameter(DepthOfFieldMode value, bool overrideState = false) : base(value, overrideState) { }
    }

    public class DepthOfField : VolumeComponent
    {
        public DepthOfFieldModeParameter mode = new DepthOfFieldModeParameter(DepthOfFieldMode.Off);
        public ClampedFloatParameter focalLength = new ClampedFloatParameter(50f, 1f, 300f);
    }
}
