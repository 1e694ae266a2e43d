// Stand-in for Easy Save 3's type API that the game's generated user types (src/ES3Types) call:
// a user type writes named properties through ES3Writer and reads them back through ES3Reader.
// ES3 uses the user type registered for a saved ScriptableObject's exact type.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ES3Types
{
    public abstract class ES3Type
    {
        public Type type;
        public int priority;

        protected ES3Type(Type type) => this.type = type;
    }

    public abstract class ES3ScriptableObjectType : ES3Type
    {
        protected ES3ScriptableObjectType(Type type) : base(type) { }

        protected abstract void WriteScriptableObject(object obj, ES3Writer writer);
        protected abstract void ReadScriptableObject<T>(ES3Reader reader, object obj);

        internal JObject Write(object obj)
        {
            var writer = new ES3Writer();
            WriteScriptableObject(obj, writer);
            return writer.properties;
        }

        internal void ReadInto(JObject properties, object obj) => ReadScriptableObject<object>(new ES3Reader(properties), obj);
    }

    public class ES3ArrayType : ES3Type
    {
        public ES3Type elementType;

        public ES3ArrayType(Type type, ES3Type elementType) : base(type) => this.elementType = elementType;
    }

    public class ES3Type_string : ES3Type { public static ES3Type Instance = new ES3Type_string(); ES3Type_string() : base(typeof(string)) { } }
    public class ES3Type_int : ES3Type { public static ES3Type Instance = new ES3Type_int(); ES3Type_int() : base(typeof(int)) { } }
    public class ES3Type_float : ES3Type { public static ES3Type Instance = new ES3Type_float(); ES3Type_float() : base(typeof(float)) { } }
    public class ES3Type_bool : ES3Type { public static ES3Type Instance = new ES3Type_bool(); ES3Type_bool() : base(typeof(bool)) { } }

    /// <summary>Names the members a user type saves.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ES3PropertiesAttribute : Attribute
    {
        public readonly string[] members;

        public ES3PropertiesAttribute(params string[] members) => this.members = members;
    }
}

public class ES3Writer
{
    internal readonly JObject properties = new JObject();

    public void WriteProperty(string name, object value, ES3Types.ES3Type type) =>
        properties[name] = ES3.ToToken(value, value?.GetType() ?? typeof(object));

    /// <summary>A reference by name (with a ScriptableObject's values), resolved again on load.</summary>
    public void WritePropertyByRef(string name, UnityEngine.Object value) =>
        properties[name] = ES3.ToToken(value, typeof(UnityEngine.Object));
}

public class ES3Reader
{
    readonly JObject properties;
    JToken current;

    internal ES3Reader(JObject properties) => this.properties = properties;

    /// <summary>Each property name in turn; Read then reads that property's value.</summary>
    public IEnumerable<string> Properties
    {
        get
        {
            foreach (JProperty p in properties.Properties().ToList())
            {
                current = p.Value;
                yield return p.Name;
            }
        }
    }

    public T Read<T>(ES3Types.ES3Type type) => Read<T>();
    public T Read<T>() => current.ToObject<T>(ES3.Json);
    public void Skip() { }
}
