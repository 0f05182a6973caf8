/// <summary>
/// The running battle: owns its frame sync and, for each frame played, advances the battle scene
/// by one server frame step.
/// </summary>
public class D2BattleMain : cs.Singleton<D2BattleMain>
{
    private D2FrameSyncManager m_frameSyncManager;

    public D2FrameSyncManager frameSyncManager { get { return m_frameSyncManager; } }

    public void Tick(float a_fElapsed)
    {
        m_frameSyncManager.Tick(a_fElapsed);
    }

    private void _OnFramePlay(cs.Frame a_frame)
    {
        D2Scene scene = D2Scene.Get();
        if (scene != null)
            scene.UpdateScene(m_frameSyncManager.serverFrameTimeStep);
    }

    protected override void _Initialize()
    {
        m_frameSyncManager = new D2FrameSyncManager();
        m_frameSyncManager.onFramePlay += _OnFramePlay;
    }

    protected override void _Clear()
    {
        m_frameSyncManager.StopFrame();
        m_frameSyncManager.onFramePlay -= _OnFramePlay;
    }
}
