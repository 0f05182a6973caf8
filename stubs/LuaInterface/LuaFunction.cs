// Stands in for the LuaInterface (tolua) runtime, built on KeraLua: references to Lua functions and tables.
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        protected LuaState m_luaState;
        protected int m_nRef;
        internal readonly IntPtr m_pValue;    // identity of the referenced Lua value

        // Takes the value on top of the stack.
        internal LuaBaseRef(LuaState a_state)
        {
            m_luaState = a_state;
            m_pValue = a_state.m_lua.ToPointer(-1);
            m_nRef = a_state.m_lua.Ref(LuaRegistry.Index);
        }

        public LuaState GetLuaState() { return m_luaState; }

        /// <summary>
        /// This stub releases the registry reference on the first Dispose and also drops cached
        /// delegates that use it; tolua's LuaBaseRef counts references through AddRef and releases
        /// only when the count reaches zero.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_nRef > 0 && m_luaState.m_lua != null)
            {
                m_luaState._ForgetDelegates(this);
                m_luaState.m_lua.Unref(LuaRegistry.Index, m_nRef);
            }
            m_nRef = 0;
        }

        internal void _PushRef(Lua a_lua)
        {
            if (m_nRef > 0)
            {
                a_lua.RawGetInteger(LuaRegistry.Index, m_nRef);
            }
            else
            {
                a_lua.PushNil();
            }
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        private readonly Stack<int> m_stackTops = new Stack<int>();    // stack top before each open BeginPCall
        private int m_nRetPos;

        internal LuaFunction(LuaState a_state) : base(a_state) { }

        private Lua _Lua => m_luaState.m_lua;

        public void Call()
        {
            BeginPCall();
            PCall();
            EndPCall();
        }

        public void Call<T1>(T1 a_arg1)
        {
            BeginPCall();
            PushGeneric(a_arg1);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2>(T1 a_arg1, T2 a_arg2)
        {
            BeginPCall();
            PushGeneric(a_arg1);
            PushGeneric(a_arg2);
            PCall();
            EndPCall();
        }

        public void BeginPCall()
        {
            m_stackTops.Push(_Lua.GetTop());
            _PushRef(_Lua);
        }

        public void Push(int a_nValue) { _Lua.PushInteger(a_nValue); }
        public void Push(float a_fValue) { _Lua.PushNumber(a_fValue); }
        public void Push(bool a_bValue) { _Lua.PushBoolean(a_bValue); }
        public void Push(string a_strValue) { ToLua._Push(_Lua, a_strValue); }
        public void Push(byte[] a_arrValue) { ToLua._Push(_Lua, a_arrValue); }
        public void Push(float[] a_arrValue) { ToLua._Push(_Lua, a_arrValue); }
        public void Push(LuaBaseRef a_ref) { ToLua._Push(_Lua, a_ref); }
        public void Push(Enum a_value) { ToLua._Push(_Lua, a_value); }
        public void PushObject(object a_value) { ToLua._Push(_Lua, a_value); }
        public void PushSealed<T>(T a_value) { ToLua._Push(_Lua, a_value); }

        public void PushGeneric<T>(T a_value)
        {
            Action<IntPtr, T> fnPush = StackTraits<T>.Push;
            if (fnPush != null)
            {
                fnPush(_Lua.Handle, a_value);
            }
            else
            {
                ToLua._Push(_Lua, a_value);
            }
        }

        // The first a_nLength bytes as a Lua string.
        public void PushByteBuffer(byte[] a_arrBuffer, int a_nLength)
        {
            if (a_arrBuffer == null)
            {
                _Lua.PushNil();
                return;
            }
            _Lua.PushBuffer(a_nLength == a_arrBuffer.Length ? a_arrBuffer : a_arrBuffer.AsSpan(0, a_nLength).ToArray());
        }

        public void PCall()
        {
            int nTop = m_stackTops.Peek();
            try
            {
                m_luaState._PCall(_Lua.GetTop() - nTop - 1, -1);
            }
            catch (LuaException)
            {
                m_stackTops.Pop();
                throw;
            }
            m_nRetPos = nTop + 1;
        }

        // Each Check reads the next return value.
        public double CheckNumber()
        {
            _CheckType(LuaType.Number);
            return _Lua.ToNumber(m_nRetPos++);
        }

        public bool CheckBoolean()
        {
            _CheckType(LuaType.Boolean);
            return _Lua.ToBoolean(m_nRetPos++);
        }

        private void _CheckType(LuaType a_type)
        {
            LuaType type = m_nRetPos <= _Lua.GetTop() ? _Lua.Type(m_nRetPos) : LuaType.None;
            if (type != a_type)
            {
                EndPCall();
                throw new LuaException(string.Format("Lua function returned {0} where {1} was expected", type, a_type));
            }
        }

        public void EndPCall()
        {
            if (m_stackTops.Count > 0)
            {
                _Lua.SetTop(m_stackTops.Pop());
            }
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(LuaState a_state) : base(a_state) { }

        // Goes through Lua indexing, so metatables apply.
        public object this[string a_strKey]
        {
            get
            {
                Lua lua = m_luaState.m_lua;
                m_luaState._PushHelper(LuaState.H_GET);
                _PushRef(lua);
                lua.PushString(a_strKey);
                m_luaState._PCall(2, 1);
                object value = ToLua._ToValue(m_luaState, -1);
                lua.Pop(1);
                return value;
            }
            set
            {
                Lua lua = m_luaState.m_lua;
                m_luaState._PushHelper(LuaState.H_SET);
                _PushRef(lua);
                lua.PushString(a_strKey);
                ToLua._Push(lua, value);
                m_luaState._PCall(3, 0);
            }
        }
    }

    /// <summary>
    /// Unlike tolua's LuaDelegate, this stub has no Dispose or Equals override, so its func and
    /// self are not released through it and two delegates compare by reference.
    /// </summary>
    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;
        public System.Reflection.MethodInfo method;

        public LuaDelegate(LuaFunction a_func)
        {
            func = a_func;
        }

        public LuaDelegate(LuaFunction a_func, LuaTable a_self)
        {
            func = a_func;
            self = a_self;
        }
    }
}
