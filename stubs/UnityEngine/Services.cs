// Stands in for the Unity engine: time, screen, logging, saved preferences, URLs and input. The
// host sets the touches, keys and location service state that a device would deliver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1080 by 1920 unless the host sets it, while Unity reports the
        /// real display size and has no setter.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        internal static string path;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        /// <summary>
        /// Each SetInt and DeleteAll rewrites the whole file at once, whereas Unity writes
        /// preferences to disk on PlayerPrefs.Save or on quit; this stub has no public Save.
        /// </summary>
        public static void SetInt(string key, int value) { ints[key] = value; Save(); }
        public static void DeleteAll() { ints.Clear(); Save(); }

        // Reads the file the host names, one "key=value" a line; each change then writes it whole.
        internal static void Open(string file)
        {
            path = file;
            if (!System.IO.File.Exists(path)) return;
            foreach (string line in System.IO.File.ReadAllLines(path))
            {
                int split = line.LastIndexOf('=');
                ints[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
        }

        private static void Save()
        {
            if (path != null) System.IO.File.WriteAllLines(path, ints.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public enum KeyCode { None = 0, A = 97, D = 100 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
    }

    public class LocationService
    {
        public LocationServiceStatus status { get; internal set; }
        public bool isEnabledByUser { get; internal set; } = true;
        public LocationInfo lastData { get; internal set; }

        public void Start()
        {
            if (status == LocationServiceStatus.Stopped) status = LocationServiceStatus.Initializing;
        }

        public void Stop() => status = LocationServiceStatus.Stopped;
    }

    public static class Input
    {
        private static Touch[] currentTouches = new Touch[0];
        private static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static Touch[] touches => currentTouches.ToArray();
        public static int touchCount => currentTouches.Length;
        public static Touch GetTouch(int index) => currentTouches[index];
        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);

        // As on a phone, a single touch also holds mouse button 0.
        public static bool GetMouseButton(int button) => button == 0 && currentTouches.Length == 1;

        public static LocationService location { get; private set; } = new LocationService();

        // Host side: what the device delivers this frame.
        public static void SetTouches(params Touch[] touches) => currentTouches = touches;

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) heldKeys.Add(key);
            else heldKeys.Remove(key);
        }

        public static void SetLocation(LocationServiceStatus status, bool isEnabledByUser, LocationInfo lastData)
        {
            location.status = status;
            location.isEnabledByUser = isEnabledByUser;
            location.lastData = lastData;
        }

        internal static void Reset()
        {
            currentTouches = new Touch[0];
            heldKeys.Clear();
            location = new LocationService();
        }
    }
}
