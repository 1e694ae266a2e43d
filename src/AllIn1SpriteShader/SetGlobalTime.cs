using UnityEngine;

namespace AllIn1SpriteShader
{
    /// <summary>
    /// Runs in the editor too, so shaders reading this value animate outside play mode.
    /// </summary>
    [ExecuteInEditMode()]
    public class SetGlobalTime : MonoBehaviour
    {
        int globalTime;
        // Start is called before the first frame update
        void Start()
        {
            // Caching the property ID avoids a string lookup every frame.
            globalTime = Shader.PropertyToID("globalUnscaledTime");
        }

        // Update is called once per frame
        void Update()
        {
            // Scales the clock down. At 40 seconds the shader receives 2.
            Shader.SetGlobalFloat(globalTime, Time.time / 20f);
        }
    }
}
