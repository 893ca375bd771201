using UnityEngine;

namespace DallaVo.Utilities {
    /// <summary>
    /// Saved integer preferences, kept by the engine's PlayerPrefs.
    /// </summary>
    public static class PlayerPreferences {
        public static bool HasKey(string key) {
            return PlayerPrefs.HasKey(key);
        }

        public static int GetInt(string key) {
            return PlayerPrefs.GetInt(key);
        }

        public static void SetInt(string key, int value) {
            PlayerPrefs.SetInt(key, value);
        }
    }
}
