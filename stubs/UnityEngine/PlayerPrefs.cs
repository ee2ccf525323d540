// Stand-in for the Unity engine's PlayerPrefs: every value lives in one file, PlayerPrefs.json in PlayerPrefs.Folder, written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        // Host API: the folder that holds the file; null means the current directory. A new folder is read at the next use.
        public static string Folder { get; set; }

        static string FilePath => Path.Combine(Folder ?? Directory.GetCurrentDirectory(), "PlayerPrefs.json");

        // Each value is stored with its type as the first character: s(tring), i(nt) or f(loat).
        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static void SetString(string key, string value) => Set(key, "s" + value);

        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;

        public static void SetInt(string key, int value) => Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));

        public static int GetInt(string key, int defaultValue = 0) =>
            Get(key, 'i') is string text ? int.Parse(text, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Get(key, 'f') is string text ? float.Parse(text, CultureInfo.InvariantCulture) : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Write();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }

        public static void Save() => Write();

        static string Get(string key, char type) => Values.TryGetValue(key, out var value) && value[0] == type ? value.Substring(1) : null;

        static void Set(string key, string value)
        {
            Values[key] = value;
            Write();
        }

        static void Write()
        {
            try
            {
                File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Thrown here when the file can't be written, on any platform, while Unity throws
                // PlayerPrefsException only when a web build's preference storage would be
                // exceeded.
                throw new PlayerPrefsException(e.Message);
            }
        }
    }

    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string message) : base(message)
        {
        }
    }
}
