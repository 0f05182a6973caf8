using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace cs
{
    public enum EAssetLoadState
    {
        Invalid,
        Done,
        Failed,
    }

    public class AssetObj
    {
        public string path { get; set; }
        public Object Obj { get; set; }
        public EAssetLoadState LoadState { get; set; }

        public GameObject gameObject
        {
            get { return Obj as GameObject; }
        }
    }

    /// <summary>
    /// Loads the asset file media/&lt;path&gt; from the persistent data path when an update put it
    /// there, else from the streaming assets. A GameObject asset comes as a new instance each time.
    /// Files opened with a_bCache stay open until ReInit, which makes updated files read next; the
    /// others are closed once their asset is loaded.
    /// Loading is synchronous, so a_bAsync changes nothing.
    /// </summary>
    public class AssetManager : Singleton<AssetManager>
    {
        private Dictionary<string, AssetBundle> m_dictBundles = new Dictionary<string, AssetBundle>();

        public AssetObj CreateObject(string a_strPath, System.Type a_type, bool a_bCache, bool a_bAsync)
        {
            AssetObj assetObj = new AssetObj();
            assetObj.path = a_strPath;
            assetObj.LoadState = EAssetLoadState.Failed;

            AssetBundle bundle;
            if (!m_dictBundles.TryGetValue(a_strPath, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(_GetFilePath(a_strPath));
                if (bundle != null && a_bCache)
                    m_dictBundles[a_strPath] = bundle;
            }
            if (bundle != null)
                assetObj.Obj = bundle.LoadAsset(a_strPath, a_type);
            if (bundle != null && !a_bCache && !m_dictBundles.ContainsKey(a_strPath))
                bundle.Unload(false);
            if (assetObj.Obj != null)
                assetObj.LoadState = EAssetLoadState.Done;
            else
                Logger.Error("加载资源{0}失败", a_strPath);
            return assetObj;
        }

        public void DestroyObject(AssetObj a_assetObj)
        {
            if (a_assetObj == null)
                return;
            if (a_assetObj.gameObject != null)
                Object.Destroy(a_assetObj.gameObject);
            a_assetObj.Obj = null;
            a_assetObj.LoadState = EAssetLoadState.Invalid;
        }

        public void ReInit()
        {
            foreach (AssetBundle bundle in m_dictBundles.Values)
                bundle.Unload(false);
            m_dictBundles.Clear();
        }

        private string _GetFilePath(string a_strPath)
        {
            string strPath = Path.Combine(Application.persistentDataPath, "media", a_strPath);
            if (File.Exists(strPath))
                return strPath;
            return Path.Combine(Application.streamingAssetsPath, "media", a_strPath);
        }

        protected override void _Initialize()
        {
        }

        protected override void _Clear()
        {
            ReInit();
        }
    }
}
