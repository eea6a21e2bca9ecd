// Stand-in for the Unity engine's PlayerPrefs, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool HasKey(string _key)
        {
            return values.ContainsKey(_key);
        }

        public static string GetString(string _key, string _default = "")
        {
            return values.GetValueOrDefault(_key, _default);
        }

        public static void SetString(string _key, string _value)
        {
            values[_key] = _value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        /// <summary>
        /// Unity writes the prefs to disk here. This stub does nothing, so values live only in the
        /// static dictionary until the process ends.
        /// </summary>
        public static void Save()
        {
        }
    }
}
