// Stand-in for Easy Save 3 (ES3): one JSON file, SaveFile.es3 in Application.persistentDataPath,
// written through Newtonsoft.Json. Each key holds its value's type and value. Unity serialization
// rules pick the fields. A UnityEngine.Object nested in a saved value is written as a reference by
// name; ScriptableObjects also carry their values. On load, a reference resolves through
// Resources.Load by that name, else a ScriptableObject is recreated from its values.
// Loading a saved ScriptableObject refills an existing instance in place. That instance is the one
// last saved or loaded under the key, else the asset of that name; without either a new one is made.
// KeyExists and Load read the file from its start up to their key, so a key that stands before damage
// in the file still loads; one after it throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ES3Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UObject = UnityEngine.Object;

public static class ES3
{
    const string FileName = "SaveFile.es3";
    static readonly Dictionary<string, UObject> live = new Dictionary<string, UObject>();
    static Dictionary<Type, ES3ScriptableObjectType> userTypes;

    static ES3() => Engine.Resetting += live.Clear;

    internal static readonly JsonSerializer Json = JsonSerializer.Create(new JsonSerializerSettings
    {
        ContractResolver = new UnityFieldResolver(),
        TypeNameHandling = TypeNameHandling.Auto,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        Converters = { new ObjectRefConverter() },
    });

    static string FilePath(string file = FileName) => Path.Combine(Application.persistentDataPath, file);

    public static void Save<T>(string key, T value)
    {
        JObject file = ReadFile() ?? new JObject();
        Type type = value?.GetType() ?? typeof(T);
        var entry = new JObject { ["type"] = TypeName(type) };
        if (value is UObject obj)
        {
            live[key] = obj;
            entry["name"] = obj.name;
            entry["value"] = obj == null ? JValue.CreateNull() : UserType(type)?.Write(obj) ?? Fields(obj);
        }
        else
        {
            entry["value"] = ToToken(value, type);
        }
        file[key] = entry;
        File.WriteAllText(FilePath(), file.ToString());
    }

    /// <summary>Throws if the file or the key is missing, or the file is corrupt.</summary>
    public static T Load<T>(string key)
    {
        if (!File.Exists(FilePath()))
            throw new FileNotFoundException("File \"" + FilePath() + "\" could not be found.");
        if (!(ReadEntry(key) is JObject entry))
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + FileName + "\".");
        Type type = TypeOf((string)entry["type"]) ?? typeof(T);
        JToken value = entry["value"];
        if (value == null || value.Type == JTokenType.Null)
            return default;
        if (!typeof(UObject).IsAssignableFrom(type))
            return (T)value.ToObject(type, Json);

        UObject target = live.TryGetValue(key, out UObject held) && held != null && type.IsInstanceOfType(held)
            ? held
            : FindAsset((string)entry["name"], type);
        if (target == null)
        {
            if (!typeof(ScriptableObject).IsAssignableFrom(type))
                throw new InvalidOperationException("No " + type.Name + " to load key \"" + key + "\" into.");
            target = ScriptableObject.CreateInstance(type);
        }
        ES3ScriptableObjectType user = UserType(type);
        if (user != null)
            user.ReadInto((JObject)value, target);
        else
            Populate(target, (JObject)value);
        live[key] = target;
        return (T)(object)target;
    }

    public static T Load<T>(string key, T defaultValue) => KeyExists(key) ? Load<T>(key) : defaultValue;

    public static bool KeyExists(string key) => ReadEntry(key) != null;

    public static void DeleteKey(string key)
    {
        live.Remove(key);
        JObject file = ReadFile();
        if (file != null && file.Remove(key))
            File.WriteAllText(FilePath(), file.ToString());
    }

    public static void DeleteFile()
    {
        live.Clear();
        File.Delete(FilePath());
    }

    public static void CreateBackup()
    {
        if (File.Exists(FilePath()))
            File.Copy(FilePath(), FilePath() + ".bac", true);
    }

    public static bool RestoreBackup(string filePath)
    {
        string path = FilePath(filePath);
        if (!File.Exists(path + ".bac"))
            return false;
        File.Copy(path + ".bac", path, true);
        return true;
    }

    static JObject ReadFile() => File.Exists(FilePath()) ? JObject.Parse(File.ReadAllText(FilePath())) : null;

    /// <summary>The key's entry, read from the file's start up to it; null without the file or the key.</summary>
    static JToken ReadEntry(string key)
    {
        if (!File.Exists(FilePath()))
            return null;
        using (var reader = new JsonTextReader(new StreamReader(FilePath())))
        {
            if (!reader.Read() || reader.TokenType != JsonToken.StartObject)
                throw new JsonReaderException("The file does not start with an object.");
            while (true)
            {
                if (!reader.Read() || reader.TokenType != JsonToken.PropertyName && reader.TokenType != JsonToken.EndObject)
                    throw new JsonReaderException("Unexpected end of file before key \"" + key + "\".");
                if (reader.TokenType == JsonToken.EndObject)
                    return null;
                string name = (string)reader.Value;
                if (!reader.Read())
                    throw new JsonReaderException("Unexpected end of file in key \"" + name + "\".");
                if (name == key)
                    return JToken.ReadFrom(reader);
                reader.Skip();
            }
        }
    }

    static string TypeName(Type type) =>
        type.IsGenericType || type.IsArray ? type.AssemblyQualifiedName : type.FullName + ", " + type.Assembly.GetName().Name;

    static Type TypeOf(string name) => name == null ? null : Type.GetType(name);

    internal static JToken ToToken(object value, Type declared)
    {
        var writer = new JTokenWriter();
        Json.Serialize(writer, value, declared);
        return writer.Token ?? JValue.CreateNull();
    }

    /// <summary>An object's serialized fields, by value (nested Unity objects by reference).</summary>
    internal static JObject Fields(object obj)
    {
        var result = new JObject();
        var contract = (JsonObjectContract)Json.ContractResolver.ResolveContract(obj.GetType());
        foreach (JsonProperty p in contract.Properties)
            result[p.PropertyName] = ToToken(p.ValueProvider.GetValue(obj), p.PropertyType);
        return result;
    }

    internal static void Populate(object target, JObject values)
    {
        using (JsonReader reader = values.CreateReader())
            Json.Populate(reader, target);
    }

    internal static UObject FindAsset(string name, Type type)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        UObject asset = Resources.Load(name);
        if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
            asset = go.GetComponent(type);
        return asset != null && type.IsInstanceOfType(asset) ? asset : null;
    }

    /// <summary>The game's ES3 user types (ES3Types), made once as ES3's type manager does.</summary>
    static ES3ScriptableObjectType UserType(Type type)
    {
        if (userTypes == null)
        {
            userTypes = new Dictionary<Type, ES3ScriptableObjectType>();
            IEnumerable<Type> made = typeof(ES3).Assembly.GetTypes()
                .Where(t => typeof(ES3Type).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => typeof(ES3ArrayType).IsAssignableFrom(t));
            foreach (Type t in made)
                if (Activator.CreateInstance(t) is ES3ScriptableObjectType user)
                    userTypes[user.type] = user;
        }
        return userTypes.TryGetValue(type, out ES3ScriptableObjectType found) ? found : null;
    }

    /// <summary>Unity's rules: public fields and [SerializeField] ones, no properties, no delegates or events.</summary>
    class UnityFieldResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            if (type.Assembly != typeof(ES3).Assembly)
                return base.CreateProperties(type, memberSerialization);
            var result = new List<JsonProperty>();
            var names = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !IsEngineObject(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference)) || f.IsDefined(typeof(ES3Serializable));
                    if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || marked) || !names.Add(f.Name)
                        || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                        continue;
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = p.Writable = true;
                    result.Add(p);
                }
            }
            return result;
        }

        /// <summary>The engine's own Object, Component, MonoBehaviour...: nothing of theirs is saved.</summary>
        static bool IsEngineObject(Type t) => t.Namespace == "UnityEngine" && typeof(UObject).IsAssignableFrom(t);
    }

    /// <summary>Writes a nested UnityEngine.Object as {"$ref": name, "$type", "$value" for ScriptableObjects}.</summary>
    class ObjectRefConverter : JsonConverter
    {
        readonly HashSet<object> writing = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public override bool CanConvert(Type objectType) => typeof(UObject).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var obj = (UObject)value;
            if (obj == null)
            {
                writer.WriteNull();
                return;
            }
            var token = new JObject { ["$ref"] = obj.name, ["$type"] = TypeName(obj.GetType()) };
            if (obj is ScriptableObject && writing.Add(obj))
            {
                try { token["$value"] = Fields(obj); }
                finally { writing.Remove(obj); }
            }
            token.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            JObject token = JObject.Load(reader);
            Type type = TypeOf((string)token["$type"]) ?? objectType;
            UObject found = FindAsset((string)token["$ref"], type);
            if (found != null || !(token["$value"] is JObject values) || !typeof(ScriptableObject).IsAssignableFrom(type))
                return found;
            ScriptableObject made = ScriptableObject.CreateInstance(type);
            Populate(made, values);
            return made;
        }
    }
}

/// <summary>Marks a private field for saving.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class ES3Serializable : Attribute { }
