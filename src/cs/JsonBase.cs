/*
 * Loads the command table asset once through AssetManager and maps message names to command ids
 * with a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cs
{
    /// <summary>
    /// The command table: message names and their command ids, read once from Setting's cmdFilePath.
    /// </summary>
    public class JsonBase : ScriptableObject
    {
        [System.Serializable]
        public class CmdInfo
        {
            public string name;
            public int id;
        }

        /// <summary>
        /// Filled from the asset. The first entry with a matching name gives the id.
        /// </summary>
        [SerializeField]
        private List<CmdInfo> m_listCmd = new List<CmdInfo>();

        private static JsonBase ms_instance;

        public static JsonBase Load()
        {
            // A failed load leaves the cache null, so later calls try to load again.
            if (ms_instance == null)
            {
                AssetObj assetObj = Singleton<AssetManager>.Get().CreateObject(Setting.Get().cmdFilePath, typeof(JsonBase), false, false);
                ms_instance = assetObj.Obj as JsonBase;
            }
            return ms_instance;
        }

        public int GetCmdID(string a_strName)
        {
            for (int i = 0; i < m_listCmd.Count; ++i)
            {
                if (m_listCmd[i].name == a_strName)
                    return m_listCmd[i].id;
            }
            Logger.Error("命令{0}不存在", a_strName);
            // -1 means the name is missing, and an error has been logged first.
            return -1;
        }
    }
}
