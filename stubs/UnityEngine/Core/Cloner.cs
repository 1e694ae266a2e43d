// Stand-in for Unity's Instantiate: copies a GameObject tree with its components, or a
// ScriptableObject, the way Unity's serializer would (serialized fields deep-copied, references
// inside the copied tree pointed at the copies), then wakes the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays = false)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                Engine.Awake(copy);
                return copy;
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object, such as a Material or a Mesh, is handed back itself and not
            // copied, whereas Unity's Instantiate makes a new copy of it.
            if (source == null)
                return original;
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map);
            Transform t = clone.transform;
            if (parent != null)
                t.SetParent(parent, false);
            // With worldPositionStays only the world position and rotation are restored, so the
            // copy keeps its local scale; Unity also adjusts the scale so that the world scale is
            // kept.
            if (parent != null && worldPositionStays)
            {
                t.position = source.transform.position;
                t.rotation = source.transform.rotation;
            }
            Engine.RefreshTree(t);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActiveQuiet(source.activeSelf);
            if (source.transform is RectTransform)
                go.transform.BecomeRect();
            map[source] = go;
            map[source.transform] = go.transform;
            CopyFields(source.transform, go.transform, map);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                if (c.isDestroyed)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                if (c is Behaviour b)
                    ((Behaviour)copy).SetEnabledQuiet(b.enabled);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] found))
                return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                    || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject))
                    break;
                bool engineType = (t.Namespace ?? "").StartsWith("UnityEngine") || t.Namespace == "TMPro";
                foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    bool backing = f.IsDefined(typeof(CompilerGeneratedAttribute));
                    // Auto-property backing fields and public readonly fields are copied here as
                    // well, although Unity's serializer does not serialize them.
                    if (engineType || f.IsPublic || backing || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference)))
                        list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, 0));
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Delegate d:
                    // A persistent listener (a UnityEvent call) on an object inside the copied tree
                    // calls the copy, as Unity remaps it.
                    return d.Target is Object target && map.TryGetValue(target, out Object to)
                        ? Delegate.CreateDelegate(d.GetType(), to, d.Method) : value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || depth > 10)
                return value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            // Dictionaries are copied entry by entry, although Unity's serializer does not
            // serialize them, so in Unity they do not carry their entries into the copy.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in dict)
                    copy[Copy(e.Key, map, depth + 1)] = Copy(e.Value, map, depth + 1);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            // A field that holds a non-serializable class shares the original's reference, whereas
            // Unity skips such a field when it copies.
            if (!type.IsValueType && !type.IsSerializable)
                return value;
            object result = type.IsValueType ? value : RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in AllFields(type))
                f.SetValue(result, Copy(f.GetValue(value), map, depth + 1));
            return result;
        }

        /// <summary>
        /// Unity's serializer never leaves a serialized field of the game's own types null: strings
        /// become empty, lists and arrays empty, [Serializable] classes new instances (a Dictionary,
        /// which it does not serialize, stays null).
        /// </summary>
        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 7)
                return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                if ((f.DeclaringType.Namespace ?? "").StartsWith("UnityEngine"))
                    continue;
                object value = f.GetValue(target);
                if (t.IsValueType && t.Namespace == null && !t.IsPrimitive && !t.IsEnum && t.IsSerializable)
                {
                    FillDefaults(value, depth + 1);
                    f.SetValue(target, value);
                    continue;
                }
                if (value != null)
                    continue;
                if (t == typeof(string))
                    value = "";
                else if (t.IsArray && t.GetArrayRank() == 1)
                    value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
                         && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                         && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(t);
                    if (!(value is IEnumerable))
                        FillDefaults(value, depth + 1);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    value = Activator.CreateInstance(t);
                if (value != null)
                    f.SetValue(target, value);
            }
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized)
                        yield return f;
        }
    }
}
