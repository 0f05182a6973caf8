/*
 * Drives AssetUpdate end to end against local HTTP servers. One is a python3 static server over a
 * folder laid out as platform name, then "main.sub" version folders, each holding a version.ab and
 * the files it lists. The other is a raw TcpListener that fails downloads on purpose. Helpers
 * write version bundles and prefabs as JSON text. NewUpdate loads a Lua script whose OnUpdateState
 * callback counts state changes in the global stateCalls, which StateCalls reads back. The tests
 * then check the resulting state, error code, cached files under the data path and the
 * streamVersion.txt record.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using cs;
using LuaInterface;
using UnityEngine;
using Xunit;

public class AssetUpdateTests
{
    /// <summary>
    /// Builds the JSON text of a prefab with one AudioSource whose clip has the given length; the
    /// path is both the JSON key and the path later asked of AssetManager.
    /// </summary>
    static string Prefab(string a_strPath, float a_fLength)
    {
        return "{\"" + a_strPath + "\": {\"components\": [{\"type\": \"UnityEngine.AudioSource\", \"clip\": {\"length\": " + a_fLength + "}}]}}";
    }

    // arrInfos entries: name and update type (0 Modify, 1 New, 2 Delete).
    static void WriteVersion(string a_strFile, int a_nMain, int a_nSub, params (string, int)[] a_arrInfos)
    {
        // Each tuple becomes an object with name and eUpdateType; with no tuples the list is
        // empty, as in the test that writes version 0.9.
        string strInfos = string.Join(",", Array.ConvertAll(a_arrInfos, i => "{\"name\": \"" + i.Item1 + "\", \"eUpdateType\": " + i.Item2 + "}"));
        Directory.CreateDirectory(Path.GetDirectoryName(a_strFile));
        // The whole bundle is keyed by "Assets/Version.asset" and carries the main and sub version
        // numbers.
        File.WriteAllText(a_strFile, "{\"Assets/Version.asset\": {\"mainVersion\": " + a_nMain + ", \"subVersion\": " + a_nSub + ", \"arrInfos\": [" + strInfos + "]}}");
    }

    static void WriteFile(string a_strFile, string a_strText)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(a_strFile));
        File.WriteAllText(a_strFile, a_strText);
    }

    // A static file server on a free port of 127.0.0.1, answering once started.
    static Process StartServer(string a_strDir, out string a_strUrl)
    {
        // Binding port 0 lets the OS pick a free port; the listener is stopped at once so the
        // python server can bind that same port.
        TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int nPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Needs python3 on the PATH; its http.server serves a_strDir on the loopback address only.
        Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + nPort + " --bind 127.0.0.1 --directory " + a_strDir)
            { RedirectStandardOutput = true, RedirectStandardError = true });
        a_strUrl = "http://127.0.0.1:" + nPort;
        // Polls for up to ten seconds, trying a connection every 50 ms; the first success returns
        // the server, and on timeout it is returned anyway, so a slow start shows up later as a
        // failed update.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (DateTime.Now < end)
        {
            try { using (new TcpClient("127.0.0.1", nPort)) return server; }
            catch (SocketException) { System.Threading.Thread.Sleep(50); }
        }
        return server;
    }

    // Serves version.ab with the given text; for any other file it answers HEAD but fails GET.
    static TcpListener StartFailingServer(string a_strVersion, out string a_strUrl)
    {
        // Same free-port approach, but this listener stays open and is served by a background
        // thread.
        TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        a_strUrl = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        // IsBackground keeps this thread from holding the test process open.
        new System.Threading.Thread(() =>
        {
            // The loop ends when Stop makes AcceptTcpClient throw; the exception is swallowed and
            // the thread exits.
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(client.GetStream());
                        // Only the request line (method and path) is used; the header lines are
                        // read and skipped up to the blank line.
                        string[] request = reader.ReadLine().Split(' ');
                        while (reader.ReadLine() != "") { }
                        // Any path ending in /version.ab gets the given text. Every other file
                        // answers HEAD with 200 and a 10-byte length, but answers GET with 500.
                        bool bVersion = request[1].EndsWith("/version.ab");
                        string strBody = bVersion ? a_strVersion : "0123456789";
                        string strStatus = bVersion || request[0] == "HEAD" ? "200 OK" : "500 Error";
                        client.GetStream().Write(Encoding.UTF8.GetBytes("HTTP/1.1 " + strStatus + "\r\nContent-Length: " + strBody.Length
                            + "\r\nConnection: close\r\n\r\n" + (request[0] == "HEAD" ? "" : strBody)));
                    }
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static AssetUpdate NewUpdate(TestWorld a_world)
    {
        // The script is run in the shared Lua state, so stateCalls restarts at 0 on each NewUpdate
        // call.
        string strLua = Path.Combine(a_world.dataPath, "OnUpdateState.lua");
        File.WriteAllText(strLua, "stateCalls = 0\nfunction OnUpdateState() stateCalls = stateCalls + 1 end\n");
        LuaState lua = Singleton<LuaManager>.Get().luaState;
        lua.DoFile(strLua);
        AssetUpdate update = new GameObject("Update").AddComponent<AssetUpdate>();
        // Assigning the Lua function to onStateChanged is how the test observes state changes.
        update.onStateChanged = lua.GetFunction("OnUpdateState");
        return update;
    }

    static double StateCalls()
    {
        // Lua numbers come back as double, hence the cast and the 2d and 3d comparisons.
        return (double)Singleton<LuaManager>.Get().luaState.GetTable("_G")["stateCalls"];
    }

    [Fact]
    public void Update_AppliesSubVersionsFromServer()
    {
        using (TestWorld world = new TestWorld())
        {
            // Files are served from served/<platform>/<main>.<sub>/, so each sub-version has its
            // own folder.
            string strServed = Path.Combine(world.dataPath, "served", Utility.GetPlatformName());
            // Sub-version 1.1 modifies Click.prefab (type 0); 1.2 adds Bgm.prefab (type 1) and
            // deletes Old.prefab (type 2).
            WriteVersion(Path.Combine(strServed, "1.1", "version.ab"), 1, 1, ("media/Main/Audio/Click.prefab", 0));
            WriteFile(Path.Combine(strServed, "1.1", "media/Main/Audio/Click.prefab"), Prefab("Main/Audio/Click.prefab", 2f));
            WriteVersion(Path.Combine(strServed, "1.2", "version.ab"), 1, 2, ("media/Main/Audio/Bgm.prefab", 1), ("media/Main/Old.prefab", 2));
            WriteFile(Path.Combine(strServed, "1.2", "media/Main/Audio/Bgm.prefab"), Prefab("Main/Audio/Bgm.prefab", 5f));
            // Old.prefab must already be in the cache so the delete in 1.2 can be seen.
            WriteFile(Path.Combine(world.dataPath, "media/Main/Old.prefab"), "{}");
            // Matches the "1\n0\n" record that Initialize(1, 0) writes in
            // Initialize_BranchesOnVersionsAndErrors, unlike the changed record that clears the
            // cache in ChangedShippedVersion_ClearsCacheAndRecordsIt.
            WriteFile(Path.Combine(world.dataPath, "streamVersion.txt"), "1\n0\n");
            AssetManager assets = Singleton<AssetManager>.Get();
            // Before the update, the shipped 1-second Click clip is served.
            Assert.Equal(1f, assets.CreateObject("Main/Audio/Click.prefab", typeof(GameObject), true, false).gameObject.GetComponent<AudioSource>().clip.length);

            Process server = StartServer(Path.Combine(world.dataPath, "served"), out string strUrl);
            try
            {
                AssetUpdate update = NewUpdate(world);
                // From 1.0, reaching sub-version 2 means applying 1.1 and then 1.2; the state is
                // checked right after the call, so the test expects the whole update to finish
                // within it.
                update.Initialize(1, 2, strUrl);
                Assert.Equal(EAssetUpdateState.Finished, update.state);
                Assert.Equal(2, update.currUpdateVersion);
                // The Lua callback runs twice during this update.
                Assert.Equal(2d, StateCalls());
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
            }
            // After the update, the cached files from 1.1 and 1.2 are loaded in place of the
            // shipped ones.
            Assert.Equal(2f, assets.CreateObject("Main/Audio/Click.prefab", typeof(GameObject), true, false).gameObject.GetComponent<AudioSource>().clip.length);
            Assert.Equal(5f, assets.CreateObject("Main/Audio/Bgm.prefab", typeof(GameObject), true, false).gameObject.GetComponent<AudioSource>().clip.length);
            Assert.False(File.Exists(Path.Combine(world.dataPath, "media/Main/Old.prefab")));
            // The version.ab in the data path records sub-version 2, and no download folder is
            // left behind.
            Assert.Contains("\"subVersion\": 2", File.ReadAllText(Path.Combine(world.dataPath, "version.ab")));
            Assert.False(Directory.Exists(Path.Combine(world.dataPath, "download")));

            // the cached version is read, though the shipped version bundle has its name
            AssetUpdate again = NewUpdate(world);
            again.Initialize(1, 2, strUrl);
            Assert.Equal(2, again.currSubVersion);
            Assert.Equal(EAssetUpdateState.Finished, again.state);
            // the server is gone: the next sub-version can't be asked for
            again.Initialize(1, 3, strUrl);
            // Asking for 1.3 after the server was killed expects error code 6, the same code a
            // failed GET gives in the next test.
            Assert.Equal(EAssetUpdateState.Error, again.state);
            Assert.Equal(6, again.errorCode);
        }
    }

    [Fact]
    public void Update_BadVersionFileOrFailedDownload_EndsInError()
    {
        using (TestWorld world = new TestWorld())
        {
            // The bundle is written to a plain file first so its text can be handed to the failing
            // server.
            string strVersionFile = Path.Combine(world.dataPath, "served.ab");
            WriteVersion(strVersionFile, 1, 1, ("media/Main/Audio/Bgm.prefab", 1));
            // Two runs: text that is not a version bundle expects error code 5, and a valid bundle
            // whose listed file fails to download expects code 6.
            foreach (var (strVersion, nCode) in new[] { ("not a bundle", 5), (File.ReadAllText(strVersionFile), 6) })
            {
                TcpListener server = StartFailingServer(strVersion, out string strUrl);
                try
                {
                    AssetUpdate update = NewUpdate(world);
                    // The failing server returns the same version text for any path ending in
                    // /version.ab, so the 1.1 request finds it.
                    update.Initialize(1, 1, strUrl);
                    Assert.Equal(EAssetUpdateState.Error, update.state);
                    Assert.Equal(nCode, update.errorCode);
                }
                finally
                {
                    server.Stop();
                }
            }
            // Neither failed run leaves Bgm.prefab in the cache.
            Assert.False(File.Exists(Path.Combine(world.dataPath, "media/Main/Audio/Bgm.prefab")));
        }
    }

    [Fact]
    public void Update_SkipsNameLeavingCacheFolder()
    {
        using (TestWorld world = new TestWorld())
        {
            // A random name keeps a leftover from another run from passing the outside-file check.
            string strEscape = "escape-" + Guid.NewGuid().ToString("N");
            string strServed = Path.Combine(world.dataPath, "served", Utility.GetPlatformName());
            // "../" plus the name points from the 1.1 folder to a file one level up, which the
            // server does hold; the update must still finish and fetch the other entry.
            WriteVersion(Path.Combine(strServed, "1.1", "version.ab"), 1, 1, ("../" + strEscape, 1), ("media/Main/Audio/Bgm.prefab", 1));
            WriteFile(Path.Combine(strServed, strEscape), "escaped");
            WriteFile(Path.Combine(strServed, "1.1", "media/Main/Audio/Bgm.prefab"), Prefab("Main/Audio/Bgm.prefab", 5f));
            Process server = StartServer(Path.Combine(world.dataPath, "served"), out string strUrl);
            try
            {
                AssetUpdate update = NewUpdate(world);
                update.Initialize(1, 1, strUrl);
                Assert.Equal(EAssetUpdateState.Finished, update.state);
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
            }
            Assert.True(File.Exists(Path.Combine(world.dataPath, "media/Main/Audio/Bgm.prefab")));
            // The folder holding the data path must not receive the escaped name.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(world.dataPath), strEscape)));
        }
    }

    [Fact]
    public void Initialize_BranchesOnVersionsAndErrors()
    {
        using (TestWorld world = new TestWorld())
        {
            AssetUpdate update = NewUpdate(world);
            // With an empty URL and no higher sub-version, Initialize finishes and records the
            // shipped version; carriage returns are dropped so the check holds with either line
            // ending.
            update.Initialize(1, 0, "");
            Assert.Equal(EAssetUpdateState.Finished, update.state);
            Assert.Equal("1\n0\n", File.ReadAllText(Path.Combine(world.dataPath, "streamVersion.txt")).Replace("\r", ""));

            // A higher main version leads to DownloadNewAPP instead of fetching sub-versions.
            update.Initialize(2, 0, "");
            Assert.Equal(EAssetUpdateState.DownloadNewAPP, update.state);
            // The OpenURL call is observed through console output, so stdout is redirected and
            // restored in finally even if the call throws.
            TextWriter stdout = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { update.DownLoadNewApp("http://127.0.0.1/app"); }
            finally { Console.SetOut(stdout); }
            Assert.Contains("OpenURL: http://127.0.0.1/app", log.ToString());

            // Sub-version 1 with an empty URL expects error code 4, after three state changes
            // counted since this NewUpdate.
            update.Initialize(1, 1, "");
            Assert.Equal(EAssetUpdateState.Error, update.state);
            Assert.Equal(4, update.errorCode);
            Assert.Equal(3d, StateCalls());

            update = NewUpdate(world);
            // With streamingAssetsPath pointing at a missing folder, even the plain 1.0 start
            // fails with error code 1.
            Application.streamingAssetsPath = Path.Combine(world.dataPath, "noStreamingAssets");
            update.Initialize(1, 0, "");
            Assert.Equal(EAssetUpdateState.Error, update.state);
            Assert.Equal(1, update.errorCode);
        }
    }

    [Fact]
    public void ChangedShippedVersion_ClearsCacheAndRecordsIt()
    {
        using (TestWorld world = new TestWorld())
        {
            // The record says shipped 0.9, while Initialize is given 1.0.
            WriteFile(Path.Combine(world.dataPath, "streamVersion.txt"), "0\n9\n");
            WriteVersion(Path.Combine(world.dataPath, "version.ab"), 0, 9);
            WriteFile(Path.Combine(world.dataPath, "media/Main/Audio/Click.prefab"), Prefab("Main/Audio/Click.prefab", 2f));
            AssetUpdate update = NewUpdate(world);
            update.Initialize(1, 0, "");
            Assert.Equal(EAssetUpdateState.Finished, update.state);
            // The changed shipped version removes the whole media cache and version.ab, then
            // records 1.0.
            Assert.False(Directory.Exists(Path.Combine(world.dataPath, "media")));
            Assert.False(File.Exists(Path.Combine(world.dataPath, "version.ab")));
            Assert.Equal("1\n0\n", File.ReadAllText(Path.Combine(world.dataPath, "streamVersion.txt")).Replace("\r", ""));
        }
    }
}
