using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game world as the engine runs it: a GameObject with D2GameMain, driven through Awake, Update
/// and OnDestroy, with a fresh persistent data folder and the engine's time advanced per frame.
/// </summary>
public sealed class TestWorld : IDisposable
{
    public const float FRAME_TIME = 1f / 30f;

    private GameObject m_objMain;
    private string m_strDataPath;

    public TestWorld()
    {
        m_strDataPath = Path.Combine(Path.GetTempPath(), "d2test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = m_strDataPath;
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        m_objMain = new GameObject("Main");
        m_objMain.AddComponent<D2GameMain>();
        m_objMain.SendMessage("Awake");
    }

    public string dataPath
    {
        get { return m_strDataPath; }
    }

    public void Tick(int a_nFrames = 1)
    {
        for (int i = 0; i < a_nFrames; ++i)
        {
            Time.deltaTime = FRAME_TIME;
            Time.time += FRAME_TIME;
            m_objMain.SendMessage("Update");
        }
    }

    /// <summary>
    /// Ticks until the condition holds or the time runs out; returns the condition.
    /// </summary>
    public bool TickUntil(Func<bool> a_condition, float a_fSeconds = 10f)
    {
        DateTime end = DateTime.Now.AddSeconds(a_fSeconds);
        while (!a_condition())
        {
            if (DateTime.Now > end)
                return false;
            Tick();
            System.Threading.Thread.Sleep(5);
        }
        return true;
    }

    public void Dispose()
    {
        m_objMain.SendMessage("OnDestroy");
        cs.Setting.Destroy();
        cs.Singleton<cs.AssetManager>.Destroy();
        if (Directory.Exists(m_strDataPath))
            Directory.Delete(m_strDataPath, true);
    }
}
