// Stand-in for the Game Data Editor runtime (not the real library): reads the JSON data file, keeps saved values in PlayerPrefs.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();
        static readonly List<string> keysInFileOrder = new List<string>();

        /// <summary>Item key → (field key → value), as read by Init.</summary>
        public static Dictionary<string, object> DataDictionary
        {
            get { return dataDictionary; }
        }

        /// <summary>Loads the TextAsset at dataFilePath (a Resources path); false when missing or not JSON.</summary>
        public static bool Init(string dataFilePath)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFilePath);
            if (asset == null)
            {
                Debug.Log("GDEDataManager: data file not found: " + dataFilePath);
                return false;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(asset.text))
                {
                    var root = ToValue(doc.RootElement) as Dictionary<string, object>;
                    if (root == null) return false;
                    dataDictionary = root;
                    keysInFileOrder.Clear();
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject()) keysInFileOrder.Add(p.Name);
                    return true;
                }
            }
            catch (JsonException e)
            {
                Debug.Log("GDEDataManager: bad data file " + dataFilePath + ": " + e.Message);
                return false;
            }
        }

        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToValue(p.Value);
                    return dict;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object value;
            data = dataDictionary.TryGetValue(key, out value) ? value as Dictionary<string, object> : null;
            return data != null;
        }

        /// <summary>Keys of the items whose _gdeSchema is schema, in file order.</summary>
        public static bool GetAllKeysBySchema(string schema, out List<string> keys)
        {
            keys = new List<string>();
            foreach (string key in keysInFileOrder)
            {
                Dictionary<string, object> item;
                string itemSchema;
                if (Get(key, out item) && item.TryGetString("_gdeSchema", out itemSchema) && itemSchema == schema)
                    keys.Add(key);
            }
            return keys.Count > 0;
        }

        // Saved values: PlayerPrefs under the key the caller passes ("<item>_<field>").
        public static bool GetBool(string key, bool defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultVal;
        }

        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
        public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }

        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

        /// <summary>Forgets the saved value, so the file's default shows again.</summary>
        public static void ResetToDefault(string itemKey, string fieldKey)
        {
            PlayerPrefs.DeleteKey(itemKey + "_" + fieldKey);
        }
    }
}
