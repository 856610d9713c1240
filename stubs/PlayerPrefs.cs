// Stand-in for the Unity engine: PlayerPrefs, kept in memory, read at first use from a file under
// the user's home (or PLAYERPREFS_PATH) and written there by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;

        public static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
            }
        }

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] part = line.Split('\t');
                            if (part.Length != 3)
                            {
                                continue;
                            }
                            string key = Uri.UnescapeDataString(part[1]);
                            string value = Uri.UnescapeDataString(part[2]);
                            if (part[0] == "i")
                            {
                                data[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else if (part[0] == "f")
                            {
                                data[key] = float.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                data[key] = value;
                            }
                        }
                    }
                }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Data[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Data.Clear();
        }

        /// <summary>
        /// Within this class only Save writes the file, whereas Unity also writes the prefs on its
        /// own when the application quits.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Data)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(value));
            }
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>Empties the prefs without reading or writing the file (tests).</summary>
        internal static void Clear()
        {
            data = new Dictionary<string, object>();
        }
    }
}
