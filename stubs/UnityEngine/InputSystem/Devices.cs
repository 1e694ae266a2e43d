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

    /// <summary>No device here: play/ performs the game's actions, so no key or button is ever pressed.</summary>
    public class ButtonControl : InputControl<float>
    {
        public bool isPressed => value >= 0.5f;
        public bool wasPressedThisFrame => false;
        public bool wasReleasedThisFrame => false;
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
