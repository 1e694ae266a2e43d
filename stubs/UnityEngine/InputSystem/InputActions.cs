// Stand-in for the Input System's actions (InputAction, InputActionMap, InputActionAsset, InputBinding,
// rebinding): an asset is read from the generated class's JSON with Newtonsoft.Json, and play/ performs
// an action with Press/Release/Trigger, which raise started/performed/canceled as a key would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem.Utilities
{
    public struct ReadOnlyArray<TValue> : IReadOnlyList<TValue>
    {
        readonly IList<TValue> items;
        public ReadOnlyArray(IList<TValue> items) { this.items = items; }
        public int Count => items?.Count ?? 0;
        public TValue this[int index] => items[index];
        public IEnumerator<TValue> GetEnumerator() => (items ?? new TValue[0]).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public struct InputBinding
    {
        public string name, id, path, overridePath, interactions, processors, groups, action;
        public bool isComposite, isPartOfComposite;
        public string effectivePath => string.IsNullOrEmpty(overridePath) ? path : overridePath;
    }

    public struct InputControlScheme
    {
        public string name, bindingGroup;
    }

    public interface IInputActionCollection : IEnumerable<InputAction> { }
    public interface IInputActionCollection2 : IInputActionCollection { }

    public class InputAction
    {
        internal InputBinding[] m_Bindings = new InputBinding[0];
        object value;
        int pressedFrame = -1;

        public InputAction(string name = null, InputActionType type = default, string binding = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null)
                m_Bindings = new[] { new InputBinding { path = binding, action = name } };
        }

        public string name { get; }
        public InputActionType type { get; }
        public Guid id { get; internal set; } = Guid.NewGuid();
        public string expectedControlType { get; internal set; }
        public string processors { get; internal set; }
        public InputActionMap actionMap { get; internal set; }
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; }
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(m_Bindings);
        public bool triggered => pressedFrame == Time.frameCount;
        public bool WasPressedThisFrame() => pressedFrame == Time.frameCount;

        public event Action<CallbackContext> started, performed, canceled;

        public void Enable()
        {
            enabled = true;
            phase = InputActionPhase.Waiting;
        }

        public void Disable()
        {
            enabled = false;
            value = null;
            phase = InputActionPhase.Disabled;
        }

        /// <summary>The value of the last press; a mouse-position binding reads Mouse.current.</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            object v = value;
            if (v == null && m_Bindings.Any(b => b.effectivePath == "<Mouse>/position"))
                v = Mouse.current.position.ReadValue();
            if (v is TValue t)
                return t;
            return v is IConvertible ? (TValue)Convert.ChangeType(v, typeof(TValue), CultureInfo.InvariantCulture) : default;
        }

        /// <summary>Presses the action (started, then performed) with a value, by default what its first binding gives.</summary>
        public void Press(object pressValue = null)
        {
            if (!enabled)
                return;
            value = pressValue ?? DefaultValue();
            pressedFrame = Time.frameCount;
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

        float DefaultValue()
        {
            InputBinding b = m_Bindings.FirstOrDefault(x => !x.isComposite);
            float v = b.isPartOfComposite && b.name == "negative" ? -1f : 1f;
            return Process(Process(v, b.processors), processors);
        }

        static float Process(float v, string list)
        {
            foreach (Match m in Regex.Matches(list ?? "", @"(\w+)(?:\(([^)]*)\))?"))
            {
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

        public override string ToString() => (actionMap != null ? actionMap.name + "/" : "") + name;

        public struct CallbackContext
        {
            public InputAction action { get; internal set; }
            public InputActionPhase phase { get; internal set; }
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public TValue ReadValue<TValue>() where TValue : struct => action.ReadValue<TValue>();
        }
    }

    public sealed class InputActionMap : IInputActionCollection2
    {
        internal readonly List<InputAction> m_Actions = new List<InputAction>();

        public InputActionMap(string name = null) { this.name = name; }

        public string name { get; }
        public Guid id { get; internal set; } = Guid.NewGuid();
        public InputActionAsset asset { get; internal set; }
        public ReadOnlyArray<InputAction> actions => new ReadOnlyArray<InputAction>(m_Actions);
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(m_Actions.SelectMany(a => a.m_Bindings).ToArray());
        public bool enabled => m_Actions.Any(a => a.enabled);
        public void Enable() => m_Actions.ForEach(a => a.Enable());
        public void Disable() => m_Actions.ForEach(a => a.Disable());

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            InputAction a = m_Actions.FirstOrDefault(x => Matches(actionNameOrId, x.name, x.id));
            if (a == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in map '{name}'");
            return a;
        }

        internal static bool Matches(string key, string name, Guid id)
            => string.Equals(key, name, StringComparison.OrdinalIgnoreCase) || (Guid.TryParse(key, out Guid g) && g == id);

        public IEnumerator<InputAction> GetEnumerator() => m_Actions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class InputActionAsset : ScriptableObject, IInputActionCollection2
    {
        readonly List<InputActionMap> maps = new List<InputActionMap>();
        readonly List<InputControlScheme> schemes = new List<InputControlScheme>();

        public ReadOnlyArray<InputActionMap> actionMaps => new ReadOnlyArray<InputActionMap>(maps);
        public ReadOnlyArray<InputControlScheme> controlSchemes => new ReadOnlyArray<InputControlScheme>(schemes);
        public InputBinding? bindingMask { get; set; }
        public ReadOnlyArray<InputDevice>? devices { get; set; }
        public IEnumerable<InputBinding> bindings => maps.SelectMany(m => m.bindings);
        public bool enabled => maps.Any(m => m.enabled);
        public void Enable() => maps.ForEach(m => m.Enable());
        public void Disable() => maps.ForEach(m => m.Disable());
        public bool Contains(InputAction action) => action?.actionMap?.asset == this;

        /// <summary>Reads an .inputactions JSON text: maps with their actions and bindings, and control schemes.</summary>
        public static InputActionAsset FromJson(string json)
        {
            JObject root = JObject.Parse(json);
            var asset = CreateInstance<InputActionAsset>();
            asset.name = (string)root["name"] ?? "";
            foreach (JObject m in root["maps"] ?? new JArray())
            {
                var map = new InputActionMap((string)m["name"]) { asset = asset, id = Id(m) };
                foreach (JObject a in m["actions"] ?? new JArray())
                {
                    Enum.TryParse((string)a["type"], out InputActionType type);
                    map.m_Actions.Add(new InputAction((string)a["name"], type)
                    {
                        id = Id(a), actionMap = map,
                        expectedControlType = (string)a["expectedControlType"], processors = (string)a["processors"]
                    });
                }
                foreach (JObject b in m["bindings"] ?? new JArray())
                {
                    var binding = b.ToObject<InputBinding>();
                    InputAction target = map.FindAction(binding.action ?? "");
                    if (target != null)
                        target.m_Bindings = target.m_Bindings.Append(binding).ToArray();
                }
                asset.maps.Add(map);
            }
            foreach (JObject s in root["controlSchemes"] ?? new JArray())
                asset.schemes.Add(s.ToObject<InputControlScheme>());
            return asset;
        }

        static Guid Id(JObject o) => Guid.TryParse((string)o["id"], out Guid g) ? g : Guid.NewGuid();

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            InputActionMap map = maps.FirstOrDefault(m => InputActionMap.Matches(nameOrId, m.name, m.id));
            if (map == null && throwIfNotFound)
                throw new ArgumentException($"No action map '{nameOrId}' in asset '{name}'");
            return map;
        }

        /// <summary>Finds "Map/Action", or an action name or id in any map.</summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            int slash = actionNameOrId.IndexOf('/');
            InputAction action = slash > 0
                ? FindActionMap(actionNameOrId.Substring(0, slash))?.FindAction(actionNameOrId.Substring(slash + 1))
                : maps.Select(m => m.FindAction(actionNameOrId)).FirstOrDefault(a => a != null);
            if (action == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in asset '{name}'");
            return action;
        }

        public int FindBinding(InputBinding bindingMask, out InputAction action)
        {
            foreach (InputAction a in this)
                for (int i = 0; i < a.m_Bindings.Length; i++)
                    if (a.m_Bindings[i].effectivePath == bindingMask.path)
                    {
                        action = a;
                        return i;
                    }
            action = null;
            return -1;
        }

        public int FindControlSchemeIndex(string name) => schemes.FindIndex(s => s.name == name);

        public IEnumerator<InputAction> GetEnumerator() => maps.SelectMany(m => m.m_Actions).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class InputActionRebindingExtensions
    {
        /// <summary>The control name of the binding's path, e.g. "&lt;Keyboard&gt;/space" gives "Space".</summary>
        public static string GetBindingDisplayString(this InputAction action, int bindingIndex)
        {
            string path = action.m_Bindings[bindingIndex].effectivePath ?? "";
            string control = path.Substring(path.LastIndexOf('/') + 1);
            return control.Length == 0 ? "" : char.ToUpperInvariant(control[0]) + control.Substring(1);
        }

        public static string GetBindingDisplayString(this InputAction action)
            => string.Join(" | ", Enumerable.Range(0, action.m_Bindings.Length)
                .Where(i => !action.m_Bindings[i].isComposite).Select(i => action.GetBindingDisplayString(i)));

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, string path)
            => action.m_Bindings[bindingIndex].overridePath = path;

        public static void RemoveBindingOverride(this InputAction action, int bindingIndex)
            => action.m_Bindings[bindingIndex].overridePath = null;

        public static void RemoveAllBindingOverrides(this IInputActionCollection2 actions)
        {
            foreach (InputAction a in actions)
                for (int i = 0; i < a.m_Bindings.Length; i++)
                    a.m_Bindings[i].overridePath = null;
        }

        public static string SaveBindingOverridesAsJson(this IInputActionCollection2 actions)
        {
            var list = new JArray();
            foreach (InputAction a in actions)
                foreach (InputBinding b in a.m_Bindings.Where(b => !string.IsNullOrEmpty(b.overridePath)))
                    list.Add(new JObject { ["action"] = a.ToString(), ["id"] = b.id, ["path"] = b.overridePath });
            return new JObject { ["bindings"] = list }.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static void LoadBindingOverridesFromJson(this IInputActionCollection2 actions, string json, bool removeExisting = true)
        {
            if (removeExisting)
                actions.RemoveAllBindingOverrides();
            foreach (JObject o in JObject.Parse(json)["bindings"] ?? new JArray())
                foreach (InputAction a in actions)
                    for (int i = 0; i < a.m_Bindings.Length; i++)
                        if (a.m_Bindings[i].id == (string)o["id"])
                            a.m_Bindings[i].overridePath = (string)o["path"];
        }

        public static RebindingOperation PerformInteractiveRebinding(this InputAction action, int bindingIndex = -1)
            => new RebindingOperation { action = action, bindingIndex = bindingIndex };

        /// <summary>A pending rebind; play/ ends it with Complete(path) as the key the player pressed.</summary>
        public class RebindingOperation : IDisposable
        {
            readonly List<string> excluded = new List<string>();
            Action<RebindingOperation> onComplete, onCancel;
            public InputAction action { get; internal set; }
            public int bindingIndex { get; internal set; }
            public bool started { get; private set; }
            public bool completed { get; private set; }
            public bool canceled { get; private set; }

            public RebindingOperation WithControlsExcluding(string path) { excluded.Add(path); return this; }
            public RebindingOperation WithCancelingThrough(string path) => this;
            public RebindingOperation OnMatchWaitForAnother(float seconds) => this;
            public RebindingOperation OnComplete(Action<RebindingOperation> callback) { onComplete = callback; return this; }
            public RebindingOperation OnCancel(Action<RebindingOperation> callback) { onCancel = callback; return this; }
            public RebindingOperation Start() { started = true; return this; }

            public void Complete(string path)
            {
                if (!started || excluded.Any(e => path.Contains(e)))
                    return;
                action.ApplyBindingOverride(Math.Max(bindingIndex, 0), path);
                started = false;
                completed = true;
                onComplete?.Invoke(this);
            }

            public void Cancel()
            {
                if (!started)
                    return;
                started = false;
                canceled = true;
                onCancel?.Invoke(this);
            }

            public void Dispose() => started = false;
        }
    }
}
