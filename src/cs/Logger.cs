/*
 * Thin logging over the engine's Debug, formatting with string.Format only when arguments are
 * passed. The on and off switches for modules live in a static map from name to flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cs
{
    public enum ELogColor
    {
        Aqua,
    }

    /// <summary>
    /// Writes through the engine's Debug. LogEx goes through a module, which RegisterModule can switch
    /// off; a module never registered is on.
    /// </summary>
    public static class Logger
    {
        private static Dictionary<string, bool> ms_dictModules = new Dictionary<string, bool>();

        /// <summary>
        /// The colour is accepted but not stored. Registering the same module again replaces its
        /// flag.
        /// </summary>
        public static void RegisterModule(string a_strModule, bool a_bEnabled, ELogColor a_color)
        {
            ms_dictModules[a_strModule] = a_bEnabled;
        }

        public static void Log(string a_strFormat, params object[] a_args)
        {
            Debug.Log(_Format(a_strFormat, a_args));
        }

        public static void LogEx(string a_strModule, string a_strFormat, params object[] a_args)
        {
            bool bEnabled;
            if (ms_dictModules.TryGetValue(a_strModule, out bEnabled) && !bEnabled)
                return;
            // The output is prefixed with the module name in brackets, for example "[Net] text".
            Debug.Log("[" + a_strModule + "] " + _Format(a_strFormat, a_args));
        }

        public static void Error(string a_strFormat, params object[] a_args)
        {
            Debug.LogError(_Format(a_strFormat, a_args));
        }

        private static string _Format(string a_strFormat, object[] a_args)
        {
            // Without arguments the format text is returned unchanged, so braces in it need no
            // escaping. With arguments, a stray brace makes string.Format throw.
            if (a_args == null || a_args.Length == 0)
                return a_strFormat;
            return string.Format(a_strFormat, a_args);
        }
    }
}
