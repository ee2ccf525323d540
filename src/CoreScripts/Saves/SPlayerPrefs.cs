/*
 * Static pass-through to Unity PlayerPrefs, with bool values stored as int. Every call forwards
 * directly, so these keys share storage and persistence with any other PlayerPrefs use.
 */
using UnityEngine;

namespace CoreScripts.Saves
{
    /// <summary>
    /// Ключи-значения игры поверх PlayerPrefs движка
    /// </summary>
    public static class SPlayerPrefs
    {
        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);

        public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);

        public static void DeleteAll() => PlayerPrefs.DeleteAll();

        public static void Save() => PlayerPrefs.Save();

        public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);

        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

        public static int GetInt(string key) => PlayerPrefs.GetInt(key);

        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

        public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);

        public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);

        /// <summary>
        /// Any nonzero stored int reads as true; a missing key yields PlayerPrefs' int default of
        /// 0, so it reads as false.
        /// </summary>
        public static bool GetBool(string key) => PlayerPrefs.GetInt(key) != 0;

        public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
