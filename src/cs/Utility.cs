/*
 * Holds shared constants, a fixed-point scale of 1000 and the asset bundle suffix, plus helpers
 * that cut a path down to its file name and map the running Unity platform to a short name.
 */
using System.IO;
using UnityEngine;

namespace cs
{
    public static class Utility
    {
        /// <summary>
        /// Fixed point: 1.0 is intRate, and floatRate turns fixed-point values back into floats.
        /// </summary>
        public const int intRate = 1000;
        /// <summary>
        /// A fixed-point 1500 divided by floatRate gives 1.5f; dividing by intRate instead would be
        /// integer division and give 1.
        /// </summary>
        public const float floatRate = 1000f;

        public const string bundleNameSuffix = ".ab";

        public static string GetFileName(string a_strPath, bool a_bWithExtension)
        {
            return a_bWithExtension ? Path.GetFileName(a_strPath) : Path.GetFileNameWithoutExtension(a_strPath);
        }

        public static string GetPlatformName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    return "Windows";
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:
                    return "OSX";
                default:
                    // Any platform not listed above, including Linux itself and WebGL, gets
                    // "Linux".
                    return "Linux";
            }
        }
    }
}
