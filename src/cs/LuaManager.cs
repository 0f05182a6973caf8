using System.IO;
using LuaInterface;
using UnityEngine;

namespace cs
{
    /// <summary>
    /// Owns the Lua state. Scripts are found like assets: under media/ of the persistent data path
    /// when an update put them there, else under media/ of the streaming assets.
    /// </summary>
    public class LuaManager : Singleton<LuaManager>, IUpdate
    {
        private LuaState m_luaState;

        public LuaState luaState
        {
            get { return m_luaState; }
        }

        public void DoFile(string a_strFileName)
        {
            m_luaState.DoFile(a_strFileName);
        }

        public void Tick(float a_fElapsed)
        {
            m_luaState.Collect();
        }

        protected override void _Initialize()
        {
            m_luaState = new LuaState();
            m_luaState.AddSearchPath(Path.Combine(Application.persistentDataPath, "media"));
            m_luaState.AddSearchPath(Path.Combine(Application.streamingAssetsPath, "media"));
            m_luaState.Start();
            LuaBinder.Bind(m_luaState);
            DelegateFactory.Init();
        }

        protected override void _Clear()
        {
            m_luaState.Dispose();
            m_luaState = null;
        }
    }
}
