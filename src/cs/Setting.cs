#if USE_CSTRING
using CString = System.String;
#endif

using UnityEngine;

namespace cs
{
    public class Setting : ScriptableObject
    {
        /// <summary>
        /// 是否打印到文件
        /// </summary>
        [SerializeField]
        private bool m_logToFile;

        [SerializeField]
        // 最大事件数量
        private int m_nMaxEventCount = 1500;

        [SerializeField]
        // 游戏场景地址
        private string m_strGameScenePath = "Engine/UnityScene/Main.unity";

        [SerializeField]
        // UIRoot地址
        private string m_strUIRootPath = "Engine/Preload/Prefabs/UIRoot.prefab";

        [SerializeField]
        // 配置表地址
        private string m_strTableAssetPath = "Main/Table";

        [SerializeField]
        // 命令文件地址
        private string m_strCmdAssetPath = "Main/CustomAsset/Cmd.asset";


        #region 成员变量

        //是否打印到文件
        public bool LogToFile
        {
            get { return m_logToFile; }
        }


        // 最大事件数量
        public int MaxEventCount
        {
            get { return m_nMaxEventCount; }
        }


        // 游戏场景地址
        public string mainUnityScenePath
        {
            get { return m_strGameScenePath; }
        }

        // 配置表地址
        public string tablePath
        {
            get { return m_strTableAssetPath; }
        }

        // 保存命令文件的地址
        public string cmdFilePath
        {
            get { return m_strCmdAssetPath; }
        }

        #endregion


        #region 静态函数

        public static Setting Get()
        {
            if (ms_instance == null)
            {
                ms_asset = Singleton<AssetManager>.Get().CreateObject(ms_strMediaPath, typeof(Setting), false, false);
                if (ms_asset.LoadState != EAssetLoadState.Done)
                {
                    return null;
                }
                ms_instance = ms_asset.Obj as Setting;
            }
            return ms_instance;
        }


        public static void Destroy()
        {
            ms_instance = null;
            Singleton<AssetManager>.Get().DestroyObject(ms_asset);
            ms_asset = null;
        }


        static string ms_strMediaPath = "Engine/Common/Setting.asset";
        static Setting ms_instance;
        static AssetObj ms_asset;


        public static string GetMediaPath()
        {
            return ms_strMediaPath;
        }

        #endregion
    }
}
