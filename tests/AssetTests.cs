/*
 * Checks the asset layer against the shipped assets, each test inside a fresh TestWorld in a using
 * block. It covers the Setting singleton's values and its reset by Destroy, and loading and
 * destroying a prefab through AssetManager. It also checks that a file written under the data
 * path's media folder only takes effect after ReInit.
 */
using System.IO;
using cs;
using UnityEngine;
using Xunit;

public class AssetTests
{
    [Fact]
    public void SettingAndPrefab_LoadFromShippedAssets()
    {
        using (TestWorld world = new TestWorld())
        {
            Setting setting = Setting.Get();
            Assert.Equal(1500, setting.MaxEventCount);
            Assert.Equal("Main/CustomAsset/Cmd.asset", setting.cmdFilePath);
            Assert.Equal("Main/Table", setting.tablePath);
            // Get keeps returning the same instance until Destroy; the next Get after that builds
            // a new one.
            Assert.Same(setting, Setting.Get());
            Setting.Destroy();
            Assert.NotSame(setting, Setting.Get());

            AssetManager assets = Singleton<AssetManager>.Get();
            AssetObj click = assets.CreateObject("Main/Audio/Click.prefab", typeof(GameObject), true, false);
            Assert.Equal(EAssetLoadState.Done, click.LoadState);
            AudioSource source = click.gameObject.GetComponent<AudioSource>();
            Assert.Equal(1f, source.clip.length);
            // Giving the source a parent lets the later null-parent check show that DestroyObject
            // detached it.
            source.transform.SetParent(new GameObject("Root").transform);
            assets.DestroyObject(click);
            Assert.Null(click.gameObject);
            Assert.Null(source.transform.parent);

            // A path with no asset must not reach Done; the test does not pin down which state it
            // ends in.
            Assert.NotEqual(EAssetLoadState.Done, assets.CreateObject("Main/Audio/None.prefab", typeof(GameObject), true, false).LoadState);
        }
    }

    [Fact]
    public void UpdatedFile_ReadFromPersistentPathAfterReInit()
    {
        using (TestWorld world = new TestWorld())
        {
            AssetManager assets = Singleton<AssetManager>.Get();
            const string path = "Main/Audio/Click.prefab";
            Assert.Equal(1f, assets.CreateObject(path, typeof(GameObject), true, false).gameObject.GetComponent<AudioSource>().clip.length);

            // The override goes under the data path's media folder, mirroring the asset path.
            string strFile = Path.Combine(world.dataPath, "media", path);
            Directory.CreateDirectory(Path.GetDirectoryName(strFile));
            File.WriteAllText(strFile, "{\"" + path + "\": {\"components\": [{\"type\": \"UnityEngine.AudioSource\", \"clip\": {\"length\": 3.0}}]}}");
            // Writing the file alone changes nothing: the manager keeps serving the 1-second clip
            // until ReInit.
            Assert.Equal(1f, assets.CreateObject(path, typeof(GameObject), true, false).gameObject.GetComponent<AudioSource>().clip.length);

            assets.ReInit();
            Assert.Equal(3f, assets.CreateObject(path, typeof(GameObject), true, false).gameObject.GetComponent<AudioSource>().clip.length);
        }
    }
}
