// Stand-in for Unity's AudioMixer (UnityEngine.Audio): exposed parameters kept by name, nothing mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        /// <summary>The value last set; a parameter never set reads 0 dB, the mixer's default level.</summary>
        public bool GetFloat(string name, out float value)
        {
            parameters.TryGetValue(name, out value);
            return true;
        }
    }
}
