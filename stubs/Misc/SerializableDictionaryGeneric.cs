// Stand-in for the serializable dictionary asset class that the game's own dictionaries derive
// from (beside the game's non-generic SerializableDictionary helper): a plain Dictionary.
using System.Collections.Generic;

public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
    public void CopyFrom(IDictionary<TKey, TValue> dict)
    {
        Clear();
        foreach (KeyValuePair<TKey, TValue> pair in dict)
            this[pair.Key] = pair.Value;
    }
}
