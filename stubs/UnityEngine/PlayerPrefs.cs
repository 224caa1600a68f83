// Stand-in for Unity: UnityEngine.PlayerPrefs, kept in PlayerPrefs.json under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, float> values;
        private static string loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void Forget()
        {
            values = null;
        }

        private static Dictionary<string, float> Values
        {
            get
            {
                // The store reloads from disk whenever persistentDataPath changes, dropping
                // unsaved values; Unity keeps one store for the application.
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, float>();
                }
                return values;
            }
        }
    }
}
