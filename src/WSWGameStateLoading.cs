/// <summary>
/// Game state named "Loading" that runs the main scene's Lua init script on entry; leaving always
/// succeeds.
/// </summary>
public class WSWGameStateLoading : cs.GameState
{
    string m_strName = "Loading";

    public override string GetName()
    {
        return m_strName;
    }

    public override bool OnEnterState(cs.GameState a_preState)
    {
        cs.Singleton<cs.LuaManager>.Get().DoFile("Main/Script/MainScene/InitMainScene");

        return true;
    }

    public override bool OnLeaveState(cs.GameState a_nextState)
    {
        return true;
    }
}
