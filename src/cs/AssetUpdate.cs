/*
 * Brings the locally cached asset bundles up to the latest sub version before play. Initialize
 * compares the version recorded in persistentDataPath with the version shipped in streamingAssets,
 * and clears stale caches when they differ. It then reads the current version from the cached
 * version bundle and picks one outcome: a new app is needed, an incremental update runs, or there
 * is nothing to do. UpdateAssets applies each sub version in turn, downloading through
 * _DownLoadAssets into a download folder and moving the files into the cache. Progress and results
 * are published through the state property, which calls a Lua callback on change; errorCode is set
 * before each Error.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using LuaInterface;
using System.IO;
using System.Text;


namespace cs
{
    public class AssetUpdate : MonoBehaviour
    {
        /// <summary>
        /// Written only through the state property in this class, so every change reaches the Lua
        /// callback; the Invalid start value makes the first real state count as a change.
        /// </summary>
        private EAssetUpdateState m_state = EAssetUpdateState.Invalid;

        private string m_strBaseUpdateURL;
        /// <summary>
        /// The current pair is the version the cache holds now; the m_nLastest pair is the target
        /// passed to Initialize.
        /// </summary>
        private int m_nCurrentMainVersion;
        private int m_nCurrentSubVersion;
        private int m_nLastestMainVersion;
        private int m_nLastestSubVersion;
        private LuaFunction m_onStateChanged;

        //---------------------------------------------------------------------
        public EAssetUpdateState state
        {
            get
            {
                return m_state;
            }

            set
            {
                // The callback fires only on a real change, so setting Error twice in a row
                // notifies once.
                if (m_state != value)
                {
                    m_state = value;
                    if (onStateChanged != null)
                    {
                        onStateChanged.Call();
                    }
                }
                
            }
        }

        //---------------------------------------------------------------------
        public int errorCode{ get; set; }

        //---------------------------------------------------------------------
        public int currMainVersion
        {
            get
            {
                return m_nCurrentMainVersion;
            }
        }

        //---------------------------------------------------------------------
        public int currSubVersion
        {
            get
            {
                return m_nCurrentSubVersion;
            }
        }

        //---------------------------------------------------------------------
        public int lastestMainVersion
        {
            get
            {
                return m_nLastestMainVersion;
            }
        }

        //---------------------------------------------------------------------
        public int lastestSubVersion
        {
            get
            {
                return m_nLastestSubVersion;
            }
        }
        //---------------------------------------------------------------------
        public int currDownloadFile
        {
            // Counts the entries of the current step's update list already handled, skipped ones
            // included; it is reset together with totalDownloadFile at each step.
            get;
            set;
        }

        //---------------------------------------------------------------------
        public int totalDownloadFile
        {
            get;
            set;
        }
        //---------------------------------------------------------------------
        public int currUpdateVersion
        {
            // Counts completed sub-version steps out of maxUpdateVersion.
            get;
            set;
        }
        //---------------------------------------------------------------------
        public int maxUpdateVersion
        {
            get;
            set;
        }
        //---------------------------------------------------------------------
        public LuaFunction onStateChanged
        {
            get
            {
                return m_onStateChanged;
            }
            set
            {
                // The component owns the LuaFunction it holds: assigning a new one disposes the
                // previous one, so callers must not keep using a function after replacing it.
                if (m_onStateChanged != null)
                {
                    m_onStateChanged.Dispose();
                    m_onStateChanged = null;
                }
                m_onStateChanged = value;
            }
        }

        //---------------------------------------------------------------------
        public void Initialize(int a_nMainVersion, int a_nSubVersion, string a_strBaseURL)
        {
            // -1 stands for no recorded version, so a missing or empty file forces a mismatch
            // below unless the installed version is also -1.
            int nStreamVersionMain = -1;
            int nStreamVersionSub = -1;

            string strStreamVersionPath = Path.Combine(Application.persistentDataPath, "streamVersion.txt");
            FileInfo fileInfo = new FileInfo(strStreamVersionPath);
            if(fileInfo != null)
            {
                if(fileInfo.Exists)
                {
                    // The file holds the main version on its first line and the sub version on its
                    // second; int.Parse throws on a non-numeric line.
                    StreamReader reader = new StreamReader(strStreamVersionPath, Encoding.UTF8);
                    string strMain = reader.ReadLine();
                    if (!string.IsNullOrEmpty(strMain))
                    {
                        nStreamVersionMain = int.Parse(strMain);
                    }
                    string strSub = reader.ReadLine();
                    if (!string.IsNullOrEmpty(strSub))
                    {
                        nStreamVersionSub = int.Parse(strSub);
                    }
                    reader.Close();
                    reader.Dispose();
                }
            }
            Logger.LogEx("common", "记录的流媒体版本号：{0}.{1}", nStreamVersionMain, nStreamVersionSub);

            // The version bundle shipped inside the build gives the installed baseline.
            string strStreamVersionBundlePath = Path.Combine(Application.streamingAssetsPath, AssetVersionInfo.bundlePath);
            AssetBundle versionBundle = AssetBundle.LoadFromFile(strStreamVersionBundlePath);
            if (versionBundle == null)
            {
                Logger.Error("无法加载流媒体目录版本信息文件的ab");
                // Error codes set in this class: 1 the stream version bundle did not load, 2 its
                // version asset is missing, 3 the cached version asset is missing, 4 the update
                // URL is empty, 5 a downloaded version bundle is unreadable, 6 a HEAD or GET
                // download failed.
                errorCode = 1;
                state = EAssetUpdateState.Error;
                return;
            }

            AssetVersionInfo streamVersionInfo = versionBundle.LoadAsset<AssetVersionInfo>(AssetVersionInfo.filePath);
            if (streamVersionInfo == null)
            {
                versionBundle.Unload(true);
                Logger.Error("无法加载流媒体目录版本信息文件");
                errorCode = 2;
                state = EAssetUpdateState.Error;
                return;
            }

            // A mismatch means the cache was built against other streamed content, e.g. recorded
            // 1.2 but installed 1.3. In that case every cached update is discarded and the new
            // pair is recorded for the next launch.
            if(streamVersionInfo.mainVersion != nStreamVersionMain ||
                streamVersionInfo.subVersion != nStreamVersionSub)
            {
                Logger.LogEx("common", "安装的流媒体版本号：{0}.{1}和记录的不一致", streamVersionInfo.mainVersion, streamVersionInfo.subVersion);
                string strPathBundleVersionInfo = _GetCachePath(AssetVersionInfo.bundlePath);
                if (File.Exists(strPathBundleVersionInfo))
                {
                    File.Delete(strPathBundleVersionInfo);
                }

                // Also removes the cached bundle named after the platform plus the bundle suffix.
                strPathBundleVersionInfo = _GetCachePath(Utility.GetPlatformName() + Utility.bundleNameSuffix);
                if (File.Exists(strPathBundleVersionInfo))
                {
                    File.Delete(strPathBundleVersionInfo);
                }

                strPathBundleVersionInfo = _GetCachePath("media");
                if(Directory.Exists(strPathBundleVersionInfo))
                {
                    Directory.Delete(strPathBundleVersionInfo, true);
                }


                // With null, _GetDownloadPath returns the download folder itself, so partial
                // downloads are removed too.
                string strDownloadFolder = _GetDownloadPath(null);
                if (Directory.Exists(strDownloadFolder))
                {
                    Directory.Delete(strDownloadFolder, true);
                }

                StreamWriter writer = new StreamWriter(strStreamVersionPath, false, Encoding.UTF8);
                writer.WriteLine(streamVersionInfo.mainVersion.ToString());
                writer.WriteLine(streamVersionInfo.subVersion.ToString());
                writer.Close();
                writer.Dispose();
                writer = null;
            }

            // Unloaded before the cached bundle of the same name loads; false keeps streamVersionInfo.
            versionBundle.Unload(false);

            // The cached version bundle exists only after UpdateAssets finished at least one step;
            // without it the installed version is current.
            string strBundlePath = _GetCachePath(AssetVersionInfo.bundlePath);
            AssetBundle currVersionBundle = AssetBundle.LoadFromFile(strBundlePath);
            if (currVersionBundle == null)
            {
                m_nCurrentMainVersion = streamVersionInfo.mainVersion;
                m_nCurrentSubVersion = streamVersionInfo.subVersion;
                m_nLastestMainVersion = a_nMainVersion;
                m_nLastestSubVersion = a_nSubVersion;
                m_strBaseUpdateURL = a_strBaseURL;
            }
            else
            {
                AssetVersionInfo versionInfo = currVersionBundle.LoadAsset<AssetVersionInfo>(AssetVersionInfo.filePath);
                if(versionInfo == null)
                {
                    currVersionBundle.Unload(true);
                    Logger.Error("资源更新失败，无法加载版本信息文件");
                    errorCode = 3;
                    state = EAssetUpdateState.Error;
                    return;
                }

                m_nCurrentMainVersion = versionInfo.mainVersion;
                m_nCurrentSubVersion = versionInfo.subVersion;
                m_nLastestMainVersion = a_nMainVersion;
                m_nLastestSubVersion = a_nSubVersion;
                m_strBaseUpdateURL = a_strBaseURL;

                currVersionBundle.Unload(true);
            }

            Logger.LogEx("common", "{0}.{1} => {2}.{3}", m_nCurrentMainVersion, m_nCurrentSubVersion, m_nLastestMainVersion, m_nLastestSubVersion);

            // Main versions differing in either direction need a new app. Otherwise only a lower
            // current sub version starts an update, and an equal or higher one counts as finished.
            // Example: 1.3 to 1.5 updates, while 1.5 to 2.0 asks for a new app.
            if (m_nCurrentMainVersion != m_nLastestMainVersion)
            {
                state = EAssetUpdateState.DownloadNewAPP;
            }
            else if (m_nCurrentSubVersion < m_nLastestSubVersion)
            {
                if (string.IsNullOrEmpty(m_strBaseUpdateURL))
                {
                    Logger.Error("资源更新失败，下载地址不能为空");
                    errorCode = 4;
                    state = EAssetUpdateState.Error;
                    return;
                }
                // The coroutine runs on this MonoBehaviour, so destroying or deactivating its
                // GameObject stops the update midway.
                StartCoroutine(UpdateAssets());
            }
            else
            {
                state = EAssetUpdateState.Finished;
            }
        }

        //---------------------------------------------------------------------
        public void DownLoadNewApp(string a_strPath)
        {
            // Initialize only sets DownloadNewAPP; this method passes a_strPath to
            // Application.OpenURL.
            Application.OpenURL(a_strPath);
        }

        //---------------------------------------------------------------------
        IEnumerator UpdateAssets()
        {
            state = EAssetUpdateState.UpdateAssetBundle;

            // Example: current 1.3 and latest 1.5 give two steps, n = 3 then 4, which fetch the
            // version info for 1.4 and then 1.5.
            maxUpdateVersion = (m_nLastestSubVersion - m_nCurrentSubVersion);
            currUpdateVersion = 0;
            int nextSubVersion;

            for (int n = m_nCurrentSubVersion;n < m_nLastestSubVersion;++n)
            {
                nextSubVersion = n + 1;
                string versionBundleDownloadURL = _GetDownloadURL(AssetVersionInfo.bundlePath, m_nCurrentMainVersion, nextSubVersion);
                string versionBundleDownloadPath = _GetDownloadPath(AssetVersionInfo.bundlePath);

                // _DownLoadAssets resumes from the length of an existing file, so a leftover
                // version bundle is deleted first to force a full download.
                if (File.Exists(versionBundleDownloadPath))
                {
                    File.Delete(versionBundleDownloadPath);
                }

                yield return _DownLoadAssets(versionBundleDownloadURL, versionBundleDownloadPath);
                // _DownLoadAssets reports failure only through state, so each call is followed by
                // this check.
                if (state == EAssetUpdateState.Error)
                {
                    yield break;
                }
                AssetVersionInfo versionInfo = null;
                AssetBundle updateInfoBundle = AssetBundle.LoadFromFile(versionBundleDownloadPath);
                if (updateInfoBundle != null)
                {
                    versionInfo = updateInfoBundle.LoadAsset<AssetVersionInfo>(AssetVersionInfo.filePath);
                }
                if (versionInfo == null)
                {
                    if (updateInfoBundle != null)
                    {
                        updateInfoBundle.Unload(true);
                    }
                    Logger.Error("资源更新失败，版本信息文件错误 （v{0}.{1}）", m_nCurrentMainVersion, nextSubVersion);
                    errorCode = 5;
                    state = EAssetUpdateState.Error;
                    yield break;
                }

                if (versionInfo.arrInfos != null)
                {
                    totalDownloadFile = versionInfo.arrInfos.Count;
                    currDownloadFile = 0;
                    string strCachePath = null;
                    string strCacheFolder = null;
                    string downloadURL = null;
                    string downloadPath = null;

                    for (int i = 0;i < versionInfo.arrInfos.Count;++i)
                    {
                        AssetVersionInfo.UpdateInfo data = versionInfo.arrInfos[i];

                        // Names that are empty or that resolve outside persistentDataPath or the
                        // download folder are logged and counted but not applied. This covers ..
                        // segments and rooted names, which Path.Combine takes as they are.
                        if (string.IsNullOrEmpty(data.name) ||
                            !_IsInsideFolder(Application.persistentDataPath, _GetCachePath(data.name)) ||
                            !_IsInsideFolder(_GetDownloadPath(null), _GetDownloadPath(data.name)))
                        {
                            Logger.Error("资源更新失败，资源名无效：{0}", data.name);
                            currDownloadFile += 1;
                            continue;
                        }

                        if (data.eUpdateType == AssetVersionInfo.EUpdateType.Modify ||
                            data.eUpdateType == AssetVersionInfo.EUpdateType.New)
                        {
                            // An entry naming the version bundle is not downloaded on its own; the
                            // bundle already fetched for this step is copied into the cache after
                            // the list.
                            if (data.name != AssetVersionInfo.bundlePath)
                            {
                                downloadURL = _GetDownloadURL(data.name, m_nCurrentMainVersion, nextSubVersion);
                                downloadPath = _GetDownloadPath(data.name);
                                // Per-asset files are not cleared beforehand, so a partial file
                                // left by an interrupted run resumes from its length.
                                yield return _DownLoadAssets(downloadURL, downloadPath);
                                if (state == EAssetUpdateState.Error)
                                {
                                    updateInfoBundle.Unload(true);
                                    yield break;
                                }
                                strCachePath = _GetCachePath(data.name);
                                // File.Move fails when the target exists or its folder is missing,
                                // hence the delete and the folder creation first.
                                if (File.Exists(strCachePath))
                                {
                                    File.Delete(strCachePath);
                                }
                                strCacheFolder = Path.GetDirectoryName(strCachePath);
                                if (!Directory.Exists(strCacheFolder))
                                {
                                    Directory.CreateDirectory(strCacheFolder);
                                }
                                File.Move(downloadPath, strCachePath);
                            }
                            
                        }
                        else if (data.eUpdateType == AssetVersionInfo.EUpdateType.Delete)
                        {
                            // Delete only touches the cache; an absent file is not an error.
                            strCachePath = _GetCachePath(data.name);
                            if (File.Exists(strCachePath))
                            {
                                File.Delete(strCachePath);
                            }
                        }

                        // Entries of any other type, such as Invalid, are counted without action.
                        currDownloadFile += 1;
                    }
                }

                updateInfoBundle.Unload(true);

                // The version bundle is copied into the cache only after every entry of the step
                // is handled. This records the step as done, so after an interruption the next
                // Initialize resumes from the last fully applied sub version.
                string versionBundleCachePath = _GetCachePath(AssetVersionInfo.bundlePath);
                string versionBundleCacheFolder = Path.GetDirectoryName(versionBundleCachePath);
                if (!Directory.Exists(versionBundleCacheFolder))
                {
                    Directory.CreateDirectory(versionBundleCacheFolder);
                }
                File.Copy(versionBundleDownloadPath, versionBundleCachePath, true);
                if (File.Exists(versionBundleDownloadPath))
                {
                    File.Delete(versionBundleDownloadPath);
                }
               

                currUpdateVersion += 1;
            }

            string strDownloadFolder = _GetDownloadPath(null);
            
            if (Directory.Exists(strDownloadFolder))
            {
                Directory.Delete(strDownloadFolder, true);
            }

            // ReInit runs before Finished is set, so callbacks reacting to Finished run after the
            // asset manager has reinitialized.
            Singleton<AssetManager>.Get().ReInit();
            state = EAssetUpdateState.Finished;
        }

        //---------------------------------------------------------------------
        IEnumerator _DownLoadAssets(string a_strURL, string a_strFilePath)
        {
            // The HEAD request gives the full size; a missing Content-Length fails like a network
            // or HTTP error.
            UnityWebRequest headRequest = UnityWebRequest.Head(a_strURL);
            yield return headRequest.SendWebRequest();
            string strLength = headRequest.GetResponseHeader("Content-Length");
            bool bHeadFailed = headRequest.isNetworkError || headRequest.isHttpError || string.IsNullOrEmpty(strLength);
            headRequest.Dispose();
            if (bHeadFailed)
            {
                Logger.Error("获取文件{0}大小错误！URL：{1}", a_strFilePath, a_strURL);
                errorCode = 6;
                state = EAssetUpdateState.Error;
                yield break;
            }
            // long.Parse throws on a non-numeric header value.
            long totalLength = long.Parse(strLength);
            
            string dirPath = Path.GetDirectoryName(a_strFilePath);
            if(!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            float fProgress = 0.0f;

            // OpenOrCreate keeps existing bytes, which lets a partly downloaded file resume: the
            // stream seeks to its end and the GET asks only for the rest through a Range header.
            using (FileStream fs = new FileStream(a_strFilePath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                long fileLength = fs.Length;
                // A file already at or past the reported size is left as it is and nothing is
                // requested.
                if (fileLength < totalLength)
                {
                    fs.Seek(fileLength, SeekOrigin.Begin);

                    UnityWebRequest request = UnityWebRequest.Get(a_strURL);
                    request.SetRequestHeader("Range", "bytes=" + fileLength + "-" + totalLength);

                    // The request is not yielded on; the loop below polls it once per frame and
                    // appends bytes as they arrive.
                    request.SendWebRequest();

                    int index = 0;

                    while (true)
                    {
                        // On error the loop ends with state Error; bytes already written stay on
                        // disk for a later resume.
                        if (request.isNetworkError || request.isHttpError)
                        {
                            Logger.Error("下载文件{0}错误！URL：{1}", a_strFilePath, a_strURL);
                            errorCode = 6;
                            state = EAssetUpdateState.Error;
                            break;
                        }

                        // The code treats data as the whole body received so far, so index marks
                        // how much is already written and only the new tail goes to the file.
                        // Example: with 400 of 1000 bytes on disk and a first poll of 250 bytes,
                        // it writes 250, index becomes 250, fileLength 650 and progress 0.65.
                        byte[] buff = request.downloadHandler.data;

                        if (buff != null)
                        {
                            int length = buff.Length - index;

                            fs.Write(buff, index, length);

                            index += length;
                            fileLength += length;

                            if (fileLength == totalLength)
                            {
                                fProgress = 1.0f;
                            }
                            else
                            {
                                fProgress = (float)fileLength / totalLength;
                            }
                        }

                        

                        // Ends once the request is done or the byte count reaches the size from
                        // the HEAD request.
                        if (request.isDone || fProgress >= 1.0f)
                        {
                            break;
                        }
                        yield return null;

                    }
                    request.Dispose();
                }
                else
                {
                    fProgress = 1.0f;
                }
                fs.Close();
                fs.Dispose();
            }
        }


        //---------------------------------------------------------------------
        string _GetDownloadURL(string a_strAssetName, int a_nMainVersion, int a_nSubVersion)
        {
            string strPlatform = Utility.GetPlatformName();
            // Example: base URL B, main 1, sub 4 and name x give B/<platform>/1.4/x.
            string strURL = string.Format("{0}/{1}/{2}.{3}/{4}", m_strBaseUpdateURL, strPlatform, a_nMainVersion, a_nSubVersion, a_strAssetName);
            return strURL;
        }

        //---------------------------------------------------------------------
        string _GetDownloadPath(string a_strAssetName)
        {
            // Every download lands under persistentDataPath/download before being moved into the
            // cache.
            string strPath = Path.Combine(Application.persistentDataPath, "download");
            if(string.IsNullOrEmpty(a_strAssetName))
            {
                return strPath;
            }
            return Path.Combine(strPath, a_strAssetName);
        }
        //---------------------------------------------------------------------
        string _GetCachePath(string a_strAssetName)
        {
            // The cache sits directly in persistentDataPath, so an asset name maps to the same
            // relative path there as under download.
            return Path.Combine(Application.persistentDataPath, a_strAssetName);
        }
        //---------------------------------------------------------------------
        private bool _IsInsideFolder(string a_strBase, string a_strPath)
        {
            // The base is normalized to end with exactly one separator, so a sibling with the same
            // prefix fails: base .../download does not contain .../download2/x. GetFullPath also
            // resolves .. segments first, and the ordinal comparison is case-sensitive.
            string strBase = Path.GetFullPath(a_strBase).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string strFull = Path.GetFullPath(a_strPath);
            return strFull.StartsWith(strBase, System.StringComparison.Ordinal);
        }
    }
}
