/*
 * Wraps SPlayerPrefs key-value storage. Generic objects are stored as JSON strings with embedded
 * type names and restored to their concrete types, while the typed getters return a caller default
 * when the key is absent. The single-value setters persist immediately by calling Save, whereas
 * SavePrefData and the delete methods only change the stored value. A separate loader reads a JSON
 * save from a Saves folder beside the application data path, and a fixed "Data" key serves
 * GetSaveBytes and DeleteSaveGame.
 */
using Newtonsoft.Json;
using System.IO;
using System.Text;
using UnityEngine;

namespace CoreScripts.Saves
{
    public static class SaveController
    {
        public static bool HasSaveGame(string prefKey)
        {
            return SPlayerPrefs.HasKey(prefKey);
        }

        /// <summary>   Saves the prefence data. </summary>
        /// <typeparam name="T">    Type of the Serializable Object.</typeparam>
        /// <param name="serializableObject">   Serializable object.</param>
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public static bool SavePrefData<T>(string prefKey, T serializableObject)
        {
            bool isSaved = false;

            // TypeNameHandling.All writes a "$type" entry into each object, so a member declared
            // as a base type but holding a subclass deserializes back into that subclass. Both
            // loaders use the same setting to read it.
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };

            string savedata = JsonConvert.SerializeObject(serializableObject, settings);

            // Only PlayerPrefsException is caught, so false means the store rejected the write;
            // serialization errors above this block propagate to the caller.
            try
            {
                SPlayerPrefs.SetString(prefKey, savedata);
                isSaved = true;
            }
            catch (PlayerPrefsException)
            {
                isSaved = false;
            }
            return isSaved;
        }

        /// <summary>   Loads the save data. </summary>
        /// <returns>   The save data. </returns>
        public static T LoadPrefData<T>(string prefKey)
        {
            // An absent key yields default(T), which is null for reference types, without calling
            // the serializer.
            if (!HasSaveGame(prefKey))
            {
                return default(T);
            }
            string savestring = SPlayerPrefs.GetString(prefKey, string.Empty);
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };

            return JsonConvert.DeserializeObject<T>(savestring, settings: settings);
        }

        public static T LoadPrefDataFromDisk<T>(string prefKey, string version)
        {
            string savestring = string.Empty;
            // The name combines key and version; for example key "Data" and version "1.2" gives
            // SavedData_Data_1.2.xml in a Saves folder one level above the data path. The content
            // is parsed as JSON whatever the extension.
            string filePath = $"{Application.dataPath}/../Saves/SavedData_{prefKey}_{version}.xml";
            if (!File.Exists(filePath))
            {
                // Unlike LoadPrefData, a missing save throws here instead of returning default.
                throw new UnityException($"Save by path {filePath} doesn't exist!");
            }

            using (FileStream sr = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                byte[] bytes = new byte[sr.Length];
                sr.Read(bytes, 0, bytes.Length);
                // Encoding.Unicode is UTF-16 little-endian, so the file must be stored in that
                // encoding; GetSaveBytes, by contrast, produces UTF-8.
                savestring = Encoding.Unicode.GetString(bytes);
                sr.Close();
            }

            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };

            return JsonConvert.DeserializeObject<T>(savestring, settings);
        }

        public static byte[] GetSaveBytes()
        {
            // Reads the same fixed "Data" key that DeleteSaveGame removes; an absent key gives an
            // empty array.
            string savestring = SPlayerPrefs.GetString("Data", string.Empty);
            return Encoding.UTF8.GetBytes(savestring);
        }

        public static void DeleteSaveGame() => SPlayerPrefs.DeleteKey("Data");

        /// <summary>
        /// HasKey is checked first so that the caller's default is returned rather than the store's
        /// own fallback.
        /// </summary>
        public static bool GetBool(string key, bool defaultValue) => (!SPlayerPrefs.HasKey(key) ? defaultValue : SPlayerPrefs.GetBool(key));
        public static void SetBool(string key, bool value)
        {
            SPlayerPrefs.SetBool(key, value);
            SPlayerPrefs.Save();
        }

        public static float GetFloat(string key, float defaultValue) => (!SPlayerPrefs.HasKey(key) ? defaultValue : SPlayerPrefs.GetFloat(key));
        public static void SetFloat(string key, float value)
        {
            SPlayerPrefs.SetFloat(key, value);
            SPlayerPrefs.Save();
        }

        public static int GetInt(string key, int defaultValue) => (!SPlayerPrefs.HasKey(key) ? defaultValue : SPlayerPrefs.GetInt(key));
        /// <summary>
        /// The value defaults to 0, so SetInt(key) stores zero and saves.
        /// </summary>
        public static void SetInt(string key, int value = 0)
        {
            SPlayerPrefs.SetInt(key, value);
            SPlayerPrefs.Save();
        }

        public static string GetString(string key, string defaultValue) => !SPlayerPrefs.HasKey(key) ? defaultValue : SPlayerPrefs.GetString(key);
        public static void SetString(string key, string value)
        {
            SPlayerPrefs.SetString(key, value);
            SPlayerPrefs.Save();
        }

        /// <summary>
        /// Unlike the setters, these three do not call Save.
        /// </summary>
        public static void DeleteKey(string key) => SPlayerPrefs.DeleteKey(key);
        public static bool HasKey(string key) => SPlayerPrefs.HasKey(key);
        public static void DeleteAll() => SPlayerPrefs.DeleteAll();
    }
}
