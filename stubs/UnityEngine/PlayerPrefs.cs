/*
 * Stands in for the Unity engine's PlayerPrefs: ints, floats and strings kept in
 * playerprefs.json under Application.persistentDataPath, read at first use and written on every
 * set. Missing keys give 0, 0f and "".
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Each type has its own dictionary, so one key can hold an int and a string at once here;
        /// in Unity a key holds one value, and setting it as another type replaces it.
        /// </summary>
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static Store store;

        static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        static Store prefs()
        {
            if (store == null)
                store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), options) : new Store();
            return store;
        }

        static void save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(store, options));
        }

        public static int GetInt(string key)
        {
            int value;
            return prefs().ints.TryGetValue(key, out value) ? value : 0;
        }

        public static float GetFloat(string key)
        {
            float value;
            return prefs().floats.TryGetValue(key, out value) ? value : 0f;
        }

        public static string GetString(string key)
        {
            string value;
            return prefs().strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetInt(string key, int value)
        {
            prefs().ints[key] = value;
            save();
        }

        public static void SetFloat(string key, float value)
        {
            prefs().floats[key] = value;
            save();
        }

        public static void SetString(string key, string value)
        {
            prefs().strings[key] = value;
            save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            save();
        }
    }
}
