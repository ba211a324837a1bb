// Stand-in for the Game Data Editor runtime (not the real library): typed reads from the parsed data dictionaries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        /// <summary>Converts a parsed JSON value (bool, long, double, string); false when missing or not convertible.</summary>
        static bool TryGet<TKey, TValue, T>(Dictionary<TKey, TValue> dict, TKey key, out T value)
        {
            value = default(T);
            TValue raw;
            if (dict == null || !dict.TryGetValue(key, out raw) || raw == null) return false;
            try
            {
                value = (T)Convert.ChangeType(raw, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }

        public static bool TryGetBool<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out bool value) { return TryGet(dict, key, out value); }
        public static bool TryGetInt<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out int value) { return TryGet(dict, key, out value); }
        public static bool TryGetFloat<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out float value) { return TryGet(dict, key, out value); }
        public static bool TryGetString<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out string value) { return TryGet(dict, key, out value); }

        /// <summary>
        /// Builds a T from the item dictionary stored under key by calling its
        /// LoadFromDict(string key, Dictionary&lt;string, object&gt; dict).
        /// </summary>
        public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : new()
        {
            value = default(T);
            TValue raw;
            if (dict == null || !dict.TryGetValue(key, out raw)) return false;
            var itemDict = raw as Dictionary<string, object>;
            if (itemDict == null) return false;
            MethodInfo load = typeof(T).GetMethod("LoadFromDict", new[] { typeof(string), typeof(Dictionary<string, object>) });
            if (load == null) return false;
            value = new T();
            load.Invoke(value, BindingFlags.DoNotWrapExceptions, null, new object[] { key.ToString(), itemDict }, null);
            return true;
        }
    }
}
