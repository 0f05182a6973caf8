// Stands in for the LuaInterface (tolua) runtime, built on KeraLua: small shared types.
using System;
using System.Linq;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    public class LuaException : Exception
    {
        public LuaException(string a_strMessage) : base(a_strMessage) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type a_type) { }
    }

    public static class LuaMisc
    {
        // Readable C# name, e.g. "System.Action<System.Int32>".
        public static string GetTypeName(Type a_type)
        {
            if (a_type.IsArray)
            {
                return GetTypeName(a_type.GetElementType()) + "[]";
            }
            if (a_type.IsGenericType)
            {
                string strName = a_type.GetGenericTypeDefinition().FullName ?? a_type.Name;
                int nTick = strName.IndexOf('`');
                if (nTick >= 0)
                {
                    strName = strName.Substring(0, nTick);
                }
                return strName.Replace('+', '.') + "<" + string.Join(", ", a_type.GetGenericArguments().Select(GetTypeName)) + ">";
            }
            return (a_type.FullName ?? a_type.Name).Replace('+', '.');
        }
    }

    /// <summary>
    /// The stub stores the creator but offers no Create method to use it, unlike tolua's
    /// DelegateTraits, which builds delegates for a LuaFunction through it.
    /// </summary>
    public static class DelegateTraits<T>
    {
        private static DelegateFactory.DelegateCreate ms_fnCreate;

        public static void Init(DelegateFactory.DelegateCreate a_fnCreate)
        {
            ms_fnCreate = a_fnCreate;
        }
    }

    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check;

        public static void Init(Func<IntPtr, int, bool> a_fnCheck)
        {
            Check = a_fnCheck;
        }
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push;
    }
}
