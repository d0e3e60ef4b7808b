// Stand-in for the Game Data Editor runtime: loads the JSON data file and hands out one data object per key.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        /// <summary>Key to its data: the raw JSON until a typed object is asked for, then that object.</summary>
        public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();
        static readonly Dictionary<string, string> schemas = new Dictionary<string, string>();
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static bool Init(string dataFilePath)
        {
            DataDictionary = new Dictionary<string, object>();
            schemas.Clear();
            foreach (JsonProperty entry in JsonDocument.Parse(Resources.Load<TextAsset>(dataFilePath).text).RootElement.EnumerateObject())
            {
                DataDictionary[entry.Name] = entry.Value.Clone();
                schemas[entry.Name] = entry.Value.GetProperty("_gdeSchema").GetString();
            }
            return true;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = schemas.Where(s => s.Value == schema).Select(s => s.Key).ToList();
            return dataKeys.Count > 0;
        }

        public static bool TryGetCustom<T>(this Dictionary<string, object> data, string key, out T value) where T : class
        {
            value = null;
            if (!data.TryGetValue(key, out object raw)) return false;
            if (raw is JsonElement json) data[key] = raw = json.Deserialize<T>(options);
            value = raw as T;
            return value != null;
        }
    }
}
