// Stand-in for the Game Data Editor runtime (GameDataEditor): reads Resources/<name>.json into
// DataDictionary (key -> fields, the schema under "_gdeSchema") and builds data objects over it.
// A data object's field reads prefer the value saved in PlayerPrefs under "<Key>_<field>", and every
// change it makes is saved there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();

        public static bool Init(string dataFilePath)
        {
            DataDictionary = new Dictionary<string, object>();
            using var doc = JsonDocument.Parse(Resources.Load<TextAsset>(dataFilePath).text);
            foreach (var item in doc.RootElement.EnumerateObject())
                DataDictionary[item.Name] = item.Value.EnumerateObject().ToDictionary(f => f.Name,
                    f => (object)(f.Value.ValueKind == JsonValueKind.String ? f.Value.GetString() : f.Value.GetRawText()));
            return true;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = DataDictionary.Where(p => ((Dictionary<string, object>)p.Value).TryGetValue("_gdeSchema", out var s) && (string)s == schema)
                .Select(p => p.Key).ToList();
            return dataKeys.Count > 0;
        }
    }

    public abstract class IGDEData
    {
        public string Key { get; internal set; }

        protected T Get<T>(string field)
        {
            string saved = Key + "_" + field;
            var fields = (Dictionary<string, object>)GDEDataManager.DataDictionary[Key];
            string raw = PlayerPrefs.HasKey(saved) ? PlayerPrefs.GetString(saved) : fields.TryGetValue(field, out var v) ? (string)v : null;
            return raw == null ? default : (T)Parse(raw, typeof(T));
        }

        protected void Set<T>(string field, T value) =>
            PlayerPrefs.SetString(Key + "_" + field, value is IGDEData d ? d.Key : Convert.ToString(value, CultureInfo.InvariantCulture));

        static object Parse(string raw, Type type)
        {
            if (type == typeof(string)) return raw;
            if (type == typeof(Color))
            {
                var c = JsonSerializer.Deserialize<float[]>(raw);
                return new Color(c[0], c[1], c[2], c[3]);
            }
            if (typeof(IGDEData).IsAssignableFrom(type)) return Make(type, raw);
            if (type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var key in JsonSerializer.Deserialize<string[]>(raw)) list.Add(Make(type.GetGenericArguments()[0], key));
                return list;
            }
            return Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
        }

        static IGDEData Make(Type type, string key)
        {
            var d = (IGDEData)Activator.CreateInstance(type);
            d.Key = key;
            return d;
        }
    }

    public static class GDEExtensions
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> data, string key, out T custom) where T : IGDEData, new()
        {
            custom = data.ContainsKey(key) ? new T { Key = key } : null;
            return custom != null;
        }
    }
}
