// Stands in for the LuaInterface (tolua) runtime, built on KeraLua: moving values between C# and Lua.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        private const string OBJECT_META = "LuaInterface.object";
        private static readonly KeraLua.LuaFunction ms_fnGc = _Gc;
        private static readonly KeraLua.LuaFunction ms_fnIndex = _Index;

        public static void Push(IntPtr L, Enum a_value) { _Push(_Lua(L), a_value); }

        public static void Push(IntPtr L, Delegate a_value) { _Push(_Lua(L), a_value); }

        internal static Lua _Lua(IntPtr L)
        {
            Lua lua = Lua.FromIntPtr(L);
            lua.Encoding = Encoding.UTF8;
            return lua;
        }

        // Enums go as integers, numbers, strings and bools as themselves, float[] and object[] as
        // tables, other objects as userdata whose public fields and properties a script reads.
        internal static void _Push(Lua a_lua, object a_value)
        {
            switch (a_value)
            {
                case null: a_lua.PushNil(); return;
                case Enum e: a_lua.PushInteger(Convert.ToInt64(e)); return;
                case bool b: a_lua.PushBoolean(b); return;
                case string s: a_lua.PushString(s); return;
                case byte[] arr: a_lua.PushBuffer(arr); return;
                case Array arr when arr is float[] || arr is object[]:
                    a_lua.CreateTable(arr.Length, 0);
                    for (int i = 0; i < arr.Length; ++i)
                    {
                        _Push(a_lua, arr.GetValue(i));
                        a_lua.RawSetInteger(-2, i + 1);
                    }
                    return;
                case LuaBaseRef r: r._PushRef(a_lua); return;
            }
            switch (Type.GetTypeCode(a_value.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                    a_lua.PushInteger(Convert.ToInt64(a_value)); return;
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    a_lua.PushNumber(Convert.ToDouble(a_value)); return;
            }
            // Each push makes a new userdata and GCHandle, so one C# object pushed twice gives two
            // unequal Lua values; tolua reuses one userdata per object.
            IntPtr pBlock = a_lua.NewUserData(IntPtr.Size);
            Marshal.WriteIntPtr(pBlock, GCHandle.ToIntPtr(GCHandle.Alloc(a_value)));
            // No __newindex is set, so a script that assigns to a field of this userdata gets a
            // Lua error.
            if (a_lua.NewMetaTable(OBJECT_META))
            {
                a_lua.PushCFunction(ms_fnGc);
                a_lua.SetField(-2, "__gc");
                a_lua.PushCFunction(ms_fnIndex);
                a_lua.SetField(-2, "__index");
            }
            a_lua.SetMetaTable(-2);
        }

        // The C# object held by a userdata that _Push made, else null.
        internal static object _ToObject(Lua a_lua, int a_nIndex)
        {
            if (a_lua.Type(a_nIndex) != LuaType.UserData || !a_lua.GetMetaTable(a_nIndex))
            {
                return null;
            }
            a_lua.GetMetaTable(OBJECT_META);
            bool bOurs = a_lua.RawEqual(-1, -2);
            a_lua.Pop(2);
            IntPtr pHandle = bOurs ? Marshal.ReadIntPtr(a_lua.ToUserData(a_nIndex)) : IntPtr.Zero;
            return pHandle == IntPtr.Zero ? null : GCHandle.FromIntPtr(pHandle).Target;
        }

        // nil → null, number → double, bool, string, table → LuaTable, function → LuaFunction, userdata → object.
        internal static object _ToValue(LuaState a_state, int a_nIndex)
        {
            Lua lua = a_state.m_lua;
            switch (lua.Type(a_nIndex))
            {
                case LuaType.Boolean: return lua.ToBoolean(a_nIndex);
                case LuaType.Number: return lua.ToNumber(a_nIndex);
                case LuaType.String: return lua.ToString(a_nIndex, false);
                case LuaType.Table: lua.PushCopy(a_nIndex); return new LuaTable(a_state);
                case LuaType.Function: lua.PushCopy(a_nIndex); return new LuaFunction(a_state);
                case LuaType.UserData: return _ToObject(lua, a_nIndex);
                default: return null;
            }
        }

        // obj.name: the public field or property of that name, else nil.
        private static int _Index(IntPtr L)
        {
            Lua lua = _Lua(L);
            object obj = _ToObject(lua, 1);
            string strName = lua.ToString(2, false);
            FieldInfo field = obj?.GetType().GetField(strName);
            PropertyInfo prop = obj?.GetType().GetProperty(strName);
            _Push(lua, field != null ? field.GetValue(obj) : prop != null && prop.GetIndexParameters().Length == 0 ? prop.GetValue(obj) : null);
            return 1;
        }

        private static int _Gc(IntPtr L)
        {
            IntPtr pBlock = Lua.FromIntPtr(L).ToUserData(1);
            IntPtr pHandle = pBlock == IntPtr.Zero ? IntPtr.Zero : Marshal.ReadIntPtr(pBlock);
            if (pHandle != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(pHandle).Free();
                Marshal.WriteIntPtr(pBlock, IntPtr.Zero);
            }
            return 0;
        }
    }

    public static class TypeChecker
    {
        public static bool CheckEnumType(Type a_type, IntPtr L, int a_nPos)
        {
            return ToLua._Lua(L).Type(a_nPos) == LuaType.Number;
        }

        // nil, a Lua function, or a userdata holding a delegate of a_type.
        public static bool CheckDelegateType(Type a_type, IntPtr L, int a_nPos)
        {
            Lua lua = ToLua._Lua(L);
            switch (lua.Type(a_nPos))
            {
                case LuaType.None: case LuaType.Nil: case LuaType.Function: return true;
                case LuaType.UserData: return a_type.IsInstanceOfType(ToLua._ToObject(lua, a_nPos));
                default: return false;
            }
        }
    }

    public static class LuaDLL
    {
        public static double lua_tonumber(IntPtr L, int a_nIndex)
        {
            return Lua.FromIntPtr(L).ToNumber(a_nIndex);
        }
    }
}
