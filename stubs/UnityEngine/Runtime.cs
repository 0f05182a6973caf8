// Stand-in for the game engine's runtime services (UnityEngine: Debug, Time, Screen, SystemInfo,
// Application, PlayerPrefs, Input): only the members the game calls. The host sets what it drives.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer, OSXEditor, WindowsEditor, LinuxEditor }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object a_message) => Console.WriteLine(a_message);
        public static void LogWarning(object a_message) => Console.WriteLine(a_message);
        public static void LogError(object a_message) => Console.Error.WriteLine(a_message);
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a_start, Vector3 a_end, Color a_color) { }
    }

    public static class Time
    {
        static readonly Stopwatch ms_stopwatch = Stopwatch.StartNew();
        static float ms_fTime;
        static float ms_fDeltaTime;
        static float? ms_fRealtime;

        /// <summary>
        /// Both stay where the host sets them, unlike Unity, where they are read-only and advance
        /// each frame.
        /// </summary>
        public static float time { get => ms_fTime; set => ms_fTime = value; }
        public static float deltaTime { get => ms_fDeltaTime; set => ms_fDeltaTime = value; }
        // Real time since start until the host sets it.
        public static float realtimeSinceStartup
        {
            get => ms_fRealtime ?? (float)ms_stopwatch.Elapsed.TotalSeconds;
            set => ms_fRealtime = value;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size the host may set, unlike Unity, which reports the real screen.
        /// </summary>
        static int ms_nWidth = 768;
        static int ms_nHeight = 1366;

        public static int width { get => ms_nWidth; set => ms_nWidth = value; }
        public static int height { get => ms_nHeight; set => ms_nHeight = value; }
    }

    public static class SystemInfo
    {
        static string ms_strDeviceModel = "PC";

        public static string deviceModel { get => ms_strDeviceModel; set => ms_strDeviceModel = value; }
    }

    public static class Application
    {
        public delegate void LowMemoryCallback();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string ms_strStreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        static string ms_strPersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".d2game");
        static RuntimePlatform ms_platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string streamingAssetsPath { get => ms_strStreamingAssetsPath; set => ms_strStreamingAssetsPath = value; }

        // The folder is created when asked for.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(ms_strPersistentDataPath);
                return ms_strPersistentDataPath;
            }
            set => ms_strPersistentDataPath = value;
        }

        public static RuntimePlatform platform { get => ms_platform; set => ms_platform = value; }

        /// <summary>
        /// Only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string a_strUrl) => Debug.Log("OpenURL: " + a_strUrl);
    }

    // Kept in memory; Save writes PlayerPrefs.json under persistentDataPath, read again when that path changes.
    public static class PlayerPrefs
    {
        const string kFileName = "PlayerPrefs.json";
        static Dictionary<string, object> ms_dictValues;
        static string ms_strFolder;

        public static int GetInt(string a_strKey, int a_nDefault) => _Values().TryGetValue(a_strKey, out object val) && val is int n ? n : a_nDefault;
        public static void SetInt(string a_strKey, int a_nValue) => _Values()[a_strKey] = a_nValue;
        public static string GetString(string a_strKey, string a_strDefault) => _Values().TryGetValue(a_strKey, out object val) && val is string str ? str : a_strDefault;
        public static void SetString(string a_strKey, string a_strValue) => _Values()[a_strKey] = a_strValue;

        public static void Save()
        {
            Dictionary<string, object> dictValues = _Values();
            File.WriteAllText(Path.Combine(ms_strFolder, kFileName), JsonSerializer.Serialize(dictValues));
        }

        static Dictionary<string, object> _Values()
        {
            string strFolder = Application.persistentDataPath;
            if (ms_dictValues != null && strFolder == ms_strFolder)
            {
                return ms_dictValues;
            }
            ms_strFolder = strFolder;
            ms_dictValues = new Dictionary<string, object>();
            string strPath = Path.Combine(strFolder, kFileName);
            if (File.Exists(strPath))
            {
                var dictRead = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(strPath));
                foreach (var pair in dictRead)
                {
                    if (pair.Value.ValueKind == JsonValueKind.Number && pair.Value.TryGetInt32(out int n))
                    {
                        ms_dictValues[pair.Key] = n;
                    }
                    else if (pair.Value.ValueKind == JsonValueKind.String)
                    {
                        ms_dictValues[pair.Key] = pair.Value.GetString();
                    }
                }
            }
            return ms_dictValues;
        }
    }

    public static class Input
    {
        static Vector3 ms_vec3MousePosition;
        static readonly HashSet<int> ms_setButtonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get => ms_vec3MousePosition; set => ms_vec3MousePosition = value; }
        public static bool GetMouseButton(int a_nButton) => ms_setButtonsDown.Contains(a_nButton);

        // Set by the host.
        public static void SetMouseButton(int a_nButton, bool a_bDown)
        {
            if (a_bDown)
            {
                ms_setButtonsDown.Add(a_nButton);
            }
            else
            {
                ms_setButtonsDown.Remove(a_nButton);
            }
        }
    }
}
