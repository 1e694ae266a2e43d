// Stand-in for the Input System's devices and controls (Mouse, Keyboard, Key, ButtonControl,
// Vector2Control): values that play/ sets and the game reads.
using System.Collections.Generic;

namespace UnityEngine.InputSystem.Controls
{
    public class InputControl<TValue> where TValue : struct
    {
        public TValue value;
        public TValue ReadValue() => value;
    }

    public class Vector2Control : InputControl<Vector2> { }

    public class ButtonControl : InputControl<float>
    {
        int downFrame = -1, upFrame = -1;
        public bool isPressed => value >= 0.5f;
        public bool wasPressedThisFrame => downFrame == Time.frameCount;
        public bool wasReleasedThisFrame => upFrame == Time.frameCount;

        /// <summary>Presses or releases the button this frame.</summary>
        public void SetPressed(bool down)
        {
            value = down ? 1f : 0f;
            if (down)
                downFrame = Time.frameCount;
            else
                upFrame = Time.frameCount;
        }
    }

    public class KeyControl : ButtonControl { }
}

namespace UnityEngine.InputSystem
{
    using UnityEngine.InputSystem.Controls;

    public enum Key { }

    public class InputDevice { }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position = new Vector2Control();
        public ButtonControl leftButton = new ButtonControl();
    }

    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; } = new Keyboard();
        readonly Dictionary<Key, KeyControl> keys = new Dictionary<Key, KeyControl>();

        public KeyControl this[Key key]
        {
            get
            {
                if (!keys.TryGetValue(key, out KeyControl k))
                    keys[key] = k = new KeyControl();
                return k;
            }
        }
    }
}

namespace UnityEngine.InputSystem.UI { }
