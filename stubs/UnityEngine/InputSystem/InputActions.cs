// Stand-in for the Input System's actions (InputAction, InputActionMap, InputActionAsset,
// InputBinding): an asset is read from the generated class's JSON with Newtonsoft.Json, and play/
// performs an action with Press/Release/Trigger, which raise started/performed/canceled as a key would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public struct InputBinding
    {
        public string name, path, processors, action;
        public bool isComposite, isPartOfComposite;
    }

    public class InputAction
    {
        internal readonly List<InputBinding> bindings = new List<InputBinding>();
        internal string processors;
        object value;

        public InputAction(string name) { this.name = name; }

        public string name { get; }
        public InputActionMap actionMap { get; internal set; }
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; }

        public event Action<CallbackContext> started, performed, canceled;

        public void Enable()
        {
            enabled = true;
            phase = InputActionPhase.Waiting;
        }

        /// <summary>The value of the current press; a mouse-position binding reads Mouse.current.</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            object v = value;
            if (v == null && bindings.Any(b => b.path == "<Mouse>/position"))
                v = Mouse.current.position.ReadValue();
            if (v is TValue t)
                return t;
            // A value of another type is converted when it is IConvertible and otherwise gives
            // default, whereas Unity throws InvalidOperationException when the requested type
            // doesn't match the control's value type.
            return v is IConvertible ? (TValue)Convert.ChangeType(v, typeof(TValue), CultureInfo.InvariantCulture) : default;
        }

        /// <summary>Presses the action (started, then performed) with a value, by default what its first binding gives.</summary>
        public void Press(object pressValue = null)
        {
            if (!enabled)
                return;
            value = pressValue ?? DefaultValue();
            Raise(InputActionPhase.Started, started);
            Raise(InputActionPhase.Performed, performed);
        }

        /// <summary>Releases the action (canceled).</summary>
        public void Release()
        {
            if (!enabled)
                return;
            value = null;
            Raise(InputActionPhase.Canceled, canceled);
            phase = InputActionPhase.Waiting;
        }

        /// <summary>A press and release, as a key tap.</summary>
        public void Trigger(object pressValue = null)
        {
            Press(pressValue);
            Release();
        }

        void Raise(InputActionPhase p, Action<CallbackContext> handlers)
        {
            phase = p;
            if (handlers == null)
                return;
            var ctx = new CallbackContext { action = this, phase = p };
            foreach (Action<CallbackContext> h in handlers.GetInvocationList())
            {
                try { h(ctx); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>1 (-1 for a composite's "negative" part), through the binding's and the action's Scale/Invert processors.</summary>
        float DefaultValue()
        {
            InputBinding b = bindings.FirstOrDefault(x => !x.isComposite);
            // Without a value passed in, a press is always a float from one binding, unlike Unity,
            // which combines a composite's parts, so a 2D vector composite gives a Vector2.
            float v = b.isPartOfComposite && b.name == "negative" ? -1f : 1f;
            return Process(Process(v, b.processors), processors);
        }

        static float Process(float v, string list)
        {
            foreach (Match m in Regex.Matches(list ?? "", @"(\w+)(?:\(([^)]*)\))?"))
            {
                // Only Invert and Scale take effect and any other processor name is skipped,
                // unlike Unity, which applies every processor in the list. For example,
                // "Scale(factor=2),Invert" turns 1 into 2 and then -2.
                if (m.Groups[1].Value == "Invert")
                    v = -v;
                else if (m.Groups[1].Value == "Scale")
                {
                    Match f = Regex.Match(m.Groups[2].Value, @"factor\s*=\s*([-0-9.eE]+)");
                    if (f.Success)
                        v *= float.Parse(f.Groups[1].Value, CultureInfo.InvariantCulture);
                }
            }
            return v;
        }

        public struct CallbackContext
        {
            public InputAction action { get; internal set; }
            public InputActionPhase phase { get; internal set; }
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public TValue ReadValue<TValue>() where TValue : struct => action.ReadValue<TValue>();
        }
    }

    public sealed class InputActionMap
    {
        internal readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name) { this.name = name; }

        public string name { get; }
        public InputActionAsset asset { get; internal set; }
        public void Enable() => actions.ForEach(a => a.Enable());

        public InputAction FindAction(string actionName, bool throwIfNotFound = false)
        {
            InputAction a = actions.FirstOrDefault(x => string.Equals(x.name, actionName, StringComparison.OrdinalIgnoreCase));
            if (a == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionName}' in map '{name}'");
            return a;
        }
    }

    public class InputActionAsset : ScriptableObject
    {
        readonly List<InputActionMap> maps = new List<InputActionMap>();

        public void Enable() => maps.ForEach(m => m.Enable());

        /// <summary>Reads an .inputactions JSON text: maps with their actions and bindings.</summary>
        public static InputActionAsset FromJson(string json)
        {
            JObject root = JObject.Parse(json);
            var asset = CreateInstance<InputActionAsset>();
            asset.name = (string)root["name"] ?? "";
            foreach (JObject m in root["maps"] ?? new JArray())
            {
                var map = new InputActionMap((string)m["name"]) { asset = asset };
                foreach (JObject a in m["actions"] ?? new JArray())
                    map.actions.Add(new InputAction((string)a["name"]) { actionMap = map, processors = (string)a["processors"] });
                foreach (JObject b in m["bindings"] ?? new JArray())
                {
                    var binding = b.ToObject<InputBinding>();
                    map.FindAction(binding.action ?? "")?.bindings.Add(binding);
                }
                asset.maps.Add(map);
            }
            return asset;
        }

        public InputActionMap FindActionMap(string mapName, bool throwIfNotFound = false)
        {
            InputActionMap map = maps.FirstOrDefault(m => string.Equals(m.name, mapName, StringComparison.OrdinalIgnoreCase));
            if (map == null && throwIfNotFound)
                throw new ArgumentException($"No action map '{mapName}' in asset '{name}'");
            return map;
        }

        /// <summary>Finds "Map/Action", or an action name in any map.</summary>
        public InputAction FindAction(string actionName, bool throwIfNotFound = false)
        {
            int slash = actionName.IndexOf('/');
            InputAction action = slash > 0
                ? FindActionMap(actionName.Substring(0, slash))?.FindAction(actionName.Substring(slash + 1))
                : maps.Select(m => m.FindAction(actionName)).FirstOrDefault(a => a != null);
            if (action == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionName}' in asset '{name}'");
            return action;
        }
    }
}
