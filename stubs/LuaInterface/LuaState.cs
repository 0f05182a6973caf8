// Stands in for the LuaInterface (tolua) runtime, built on KeraLua: the Lua state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        // Lua-side helpers, all run under pcall so a Lua error never unwinds through C# frames.
        // C# callbacks answer (true, results...) or (false, message); guard turns the latter into a Lua error.
        private const string HELPERS = @"
local function chk(ok, ...) if not ok then error(..., 2) end return ... end
local function guard(f) return function(...) return chk(f(...)) end end
local H = {}
function H.trace(m) return debug.traceback(tostring(m), 2) end
function H.enum(getters, funcs, name)
  local g, f = {}, {}
  for k, v in pairs(getters) do g[k] = guard(v) end
  for k, v in pairs(funcs) do f[k] = guard(v) end
  return setmetatable({}, { __name = name,
    __index = function(_, k) local get = g[k] if get then return get() end return f[k] end,
    __newindex = function(_, k) error(name .. '.' .. tostring(k) .. ' is read-only', 2) end })
end
function H.find(name)
  local v = _G
  for part in string.gmatch(name, '[^%.]+') do
    if type(v) ~= 'table' then return nil end
    v = v[part]
  end
  return v
end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
return H";
        private static readonly string[] ms_arrHelperNames = { "trace", "enum", "find", "get", "set" };
        internal const int H_TRACE = 0, H_ENUM = 1, H_FIND = 2, H_GET = 3, H_SET = 4;
        private static readonly Dictionary<IntPtr, LuaState> ms_dictStates = new Dictionary<IntPtr, LuaState>();

        internal Lua m_lua;
        private readonly int[] m_arrHelpers = new int[ms_arrHelperNames.Length];
        private readonly List<string> m_listSearchPaths = new List<string>();
        private readonly List<KeraLua.LuaFunction> m_listFunctions = new List<KeraLua.LuaFunction>();
        private readonly Dictionary<(IntPtr, IntPtr), LuaDelegate> m_dictDelegates = new Dictionary<(IntPtr, IntPtr), LuaDelegate>();
        private readonly Queue<LuaBaseRef> m_queueDispose = new Queue<LuaBaseRef>();
        private int m_nModuleDepth;
        private string m_strEnumName;

        public LuaState()
        {
            m_lua = new Lua(true);
            m_lua.Encoding = Encoding.UTF8;
            lock (ms_dictStates)
            {
                ms_dictStates[m_lua.Handle] = this;
            }
            if (m_lua.LoadString(HELPERS, "=LuaInterface") != LuaStatus.OK || m_lua.PCall(0, 1, 0) != LuaStatus.OK)
            {
                throw new LuaException(m_lua.ToString(-1, false));
            }
            for (int i = 0; i < ms_arrHelperNames.Length; ++i)
            {
                m_lua.GetField(-1, ms_arrHelperNames[i]);
                m_arrHelpers[i] = m_lua.Ref(LuaRegistry.Index);
            }
            m_lua.Pop(1);
        }

        // The LuaState owning a native lua_State (its main thread or one of its coroutines).
        public static LuaState Get(IntPtr L)
        {
            lock (ms_dictStates)
            {
                if (ms_dictStates.TryGetValue(L, out LuaState state))
                {
                    return state;
                }
                Lua lua = Lua.FromIntPtr(L);
                return lua != null && ms_dictStates.TryGetValue(lua.MainThread.Handle, out state) ? state : null;
            }
        }

        // The state is ready after the constructor; kept for callers.
        public void Start() { }

        public void AddSearchPath(string a_strPath)
        {
            string strPath = a_strPath.Replace('\\', '/').TrimEnd('/');
            if (m_listSearchPaths.Contains(strPath))
            {
                return;
            }
            m_listSearchPaths.Add(strPath);
            // require finds modules there too
            m_lua.GetGlobal("package");
            m_lua.PushString(m_lua.GetField(-1, "path") == LuaType.String ? m_lua.ToString(-1, false) + ";" + strPath + "/?.lua" : strPath + "/?.lua");
            m_lua.SetField(-3, "path");
            m_lua.Pop(2);
        }

        public void DoFile(string a_strFileName)
        {
            string strFile = _FindFile(a_strFileName) ?? throw new LuaException("cannot find Lua file " + a_strFileName);
            int nTop = m_lua.GetTop();
            if (m_lua.LoadFile(strFile) != LuaStatus.OK)
            {
                string strError = m_lua.ToString(-1, false);
                m_lua.SetTop(nTop);
                throw new LuaException(strError);
            }
            _PCall(0, 0);
        }

        private string _FindFile(string a_strFileName)
        {
            string strName = a_strFileName.Replace('\\', '/');
            if (!strName.EndsWith(".lua", StringComparison.Ordinal))
            {
                strName += ".lua";
            }
            if (Path.IsPathRooted(strName))
            {
                return File.Exists(strName) ? strName : null;
            }
            foreach (string strDir in m_listSearchPaths)
            {
                string strPath = Path.Combine(strDir, strName);
                if (File.Exists(strPath))
                {
                    return strPath;
                }
            }
            return File.Exists(strName) ? strName : null;
        }

        // null opens the global table; a name gets or creates that table in the current module.
        // The open module tables stay on the Lua stack until EndModule.
        public void BeginModule(string a_strName)
        {
            if (a_strName == null || m_nModuleDepth == 0)
            {
                m_lua.PushGlobalTable();
            }
            else
            {
                m_lua.PushCopy(-1);
            }
            if (a_strName != null)
            {
                _GetOrCreateTable(a_strName);
            }
            ++m_nModuleDepth;
        }

        public void EndModule()
        {
            m_lua.Pop(1);
            --m_nModuleDepth;
        }

        // Replaces the table on top of the stack by its field a_strName, created when missing.
        private void _GetOrCreateTable(string a_strName)
        {
            m_lua.PushString(a_strName);
            if (m_lua.RawGet(-2) != LuaType.Table)
            {
                m_lua.Pop(1);
                m_lua.NewTable();
                m_lua.PushString(a_strName);
                m_lua.PushCopy(-2);
                m_lua.RawSet(-4);
            }
            m_lua.Remove(-2);
        }

        // Pushes two tables: getters and functions of the enum being built.
        public void BeginEnum(Type a_type)
        {
            m_strEnumName = a_type.Name;
            m_lua.NewTable();
            m_lua.NewTable();
        }

        // Enum fields are read-only, so a_fnSetter is not used.
        public void RegVar(string a_strName, LuaCSFunction a_fnGetter, LuaCSFunction a_fnSetter)
        {
            m_lua.PushCFunction(_Guard(a_fnGetter));
            m_lua.SetField(-3, a_strName);
        }

        public void RegFunction(string a_strName, LuaCSFunction a_fn)
        {
            m_lua.PushCFunction(_Guard(a_fn));
            m_lua.SetField(-2, a_strName);
        }

        public void EndEnum()
        {
            _PushHelper(H_ENUM);
            m_lua.Insert(-3);
            m_lua.PushString(m_strEnumName);
            _PCall(3, 1);
            if (m_nModuleDepth == 0)
            {
                m_lua.PushGlobalTable();
            }
            else
            {
                m_lua.PushCopy(-2);
            }
            m_lua.PushString(m_strEnumName);
            m_lua.PushCopy(-3);
            m_lua.RawSet(-3);
            m_lua.Pop(2);
        }

        public LuaFunction GetFunction(string a_strName)
        {
            return _Find(a_strName, LuaType.Function) ? new LuaFunction(this) : null;
        }

        public LuaTable GetTable(string a_strName)
        {
            return _Find(a_strName, LuaType.Table) ? new LuaTable(this) : null;
        }

        // Leaves the value on the stack when it has the wanted type.
        private bool _Find(string a_strName, LuaType a_type)
        {
            _PushHelper(H_FIND);
            m_lua.PushString(a_strName);
            _PCall(1, 1);
            if (m_lua.Type(-1) == a_type)
            {
                return true;
            }
            m_lua.Pop(1);
            return false;
        }

        public LuaDelegate GetLuaDelegate(LuaFunction a_func) { return GetLuaDelegate(a_func, null); }

        public LuaDelegate GetLuaDelegate(LuaFunction a_func, LuaTable a_self)
        {
            m_dictDelegates.TryGetValue(_DelegateKey(a_func, a_self), out LuaDelegate target);
            return target;
        }

        public void AddLuaDelegate(LuaDelegate a_target, LuaFunction a_func) { AddLuaDelegate(a_target, a_func, null); }

        public void AddLuaDelegate(LuaDelegate a_target, LuaFunction a_func, LuaTable a_self)
        {
            if (a_target != null)
            {
                m_dictDelegates[_DelegateKey(a_func, a_self)] = a_target;
            }
        }

        // Keyed by the identity of the referenced Lua values, not of the C# wrappers.
        private static (IntPtr, IntPtr) _DelegateKey(LuaFunction a_func, LuaTable a_self)
        {
            return (a_func.m_pValue, a_self == null ? IntPtr.Zero : a_self.m_pValue);
        }

        // Cached delegates that call through a_ref are no longer handed out.
        internal void _ForgetDelegates(LuaBaseRef a_ref)
        {
            if (m_dictDelegates.Count == 0)
            {
                return;
            }
            List<(IntPtr, IntPtr)> listKeys = null;
            foreach (KeyValuePair<(IntPtr, IntPtr), LuaDelegate> pair in m_dictDelegates)
            {
                if (pair.Value.func == a_ref || pair.Value.self == a_ref)
                {
                    (listKeys ??= new List<(IntPtr, IntPtr)>()).Add(pair.Key);
                }
            }
            listKeys?.ForEach(key => m_dictDelegates.Remove(key));
        }

        public void DelayDispose(LuaBaseRef a_ref)
        {
            if (a_ref != null)
            {
                _ForgetDelegates(a_ref);
                m_queueDispose.Enqueue(a_ref);
            }
        }

        // Called every frame: disposes what DelayDispose queued.
        public void Collect()
        {
            while (m_queueDispose.Count > 0)
            {
                m_queueDispose.Dequeue().Dispose();
            }
        }

        public void Dispose()
        {
            if (m_lua == null)
            {
                return;
            }
            m_queueDispose.Clear();
            m_dictDelegates.Clear();
            lock (ms_dictStates)
            {
                ms_dictStates.Remove(m_lua.Handle);
            }
            m_lua.Close();
            m_lua = null;
            m_listFunctions.Clear();
        }

        internal void _PushHelper(int a_nHelper)
        {
            m_lua.RawGetInteger(LuaRegistry.Index, m_arrHelpers[a_nHelper]);
        }

        // Protected call of the function below the a_nArgs arguments on top of the stack, with a
        // traceback; on error the stack is cut back to below the function and LuaException is thrown.
        internal void _PCall(int a_nArgs, int a_nResults)
        {
            int nFunc = m_lua.GetTop() - a_nArgs;
            _PushHelper(H_TRACE);
            m_lua.Insert(nFunc);
            if (m_lua.PCall(a_nArgs, a_nResults, nFunc) != LuaStatus.OK)
            {
                string strError = m_lua.ToString(-1, false);
                m_lua.SetTop(nFunc - 1);
                throw new LuaException(strError);
            }
            m_lua.Remove(nFunc);
        }

        // Wraps a C# callback so that it never throws into Lua: it returns (true, results...) or
        // (false, message). The wrapper is kept referenced for the lifetime of the state.
        private KeraLua.LuaFunction _Guard(LuaCSFunction a_fn)
        {
            KeraLua.LuaFunction fn = L =>
            {
                Lua lua = ToLua._Lua(L);
                int nTop = lua.GetTop();
                try
                {
                    int nResults = a_fn(L);
                    lua.PushBoolean(true);
                    lua.Insert(-(nResults + 1));
                    return nResults + 1;
                }
                catch (Exception e)
                {
                    lua.SetTop(nTop);
                    lua.PushBoolean(false);
                    lua.PushString(e.Message);
                    return 2;
                }
            };
            m_listFunctions.Add(fn);
            return fn;
        }
    }
}
