/*
 * Extension helpers over Dictionary: a lookup that falls back to the type's default value, and an
 * assignment that adds a new entry or overwrites an existing one.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #pragma warning disable 1591

    static internal class DictionaryExtensions
    {
        public static TValue GetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            // A missing key returns default(TValue), so a stored null or zero can't be told apart
            // from an absent key. ContainsKey followed by the indexer costs two lookups.
            if (!dictionary.ContainsKey(key))
            {
                return default(TValue);
            }
            return dictionary[key];
        }

        public static void SetEntry<TKey, TValue>(this
            Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }
    }

    #pragma warning restore 1591
}
