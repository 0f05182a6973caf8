/*
 * Game world that registers five game states on Initialize and starts in PreLoading, and on Clear
 * also destroys the D2BattleMain singleton. RegisterGameEvent publishes every ED2EventID value
 * both to Lua, as name-to-number entries in the given table, and to the C# EventSystem.
 */
using LuaInterface;

public class D2GameWorld : cs.GameWorld
{
    public override void Initialize()
    {
        base.Initialize();
        _SetupGameState();
    }

    public override void Tick(float a_fElapsed)
    {
        base.Tick(a_fElapsed);
    }

    public override void Clear()
    {
        base.Clear();
        cs.Singleton<D2BattleMain>.Destroy();
    }

    public override void RegisterGameEvent(LuaTable a_table)
    {
        base.RegisterGameEvent(a_table);
        // The enum is read by reflection, so each member added to ED2EventID is exported with no
        // further code.
        var eventIDs = System.Enum.GetValues(typeof(ED2EventID));
        for (int i = 0; i < eventIDs.Length; ++i)
        {
            // lua
            string strEventName = eventIDs.GetValue(i).ToString();
            int nEventID = (int)eventIDs.GetValue(i);
            a_table[strEventName] = nEventID;
            // csharp
            cs.Singleton<cs.EventSystem>.Get().DefineEvent(nEventID, strEventName);
        }
    }

    private void _SetupGameState()
    {
        cs.Singleton<cs.GameStateManager>.Get().RegisterState(new D2GameStatePreLoading());
        cs.Singleton<cs.GameStateManager>.Get().RegisterState(new D2GameStateLogin());
        cs.Singleton<cs.GameStateManager>.Get().RegisterState(new D2GameStateMain());
        cs.Singleton<cs.GameStateManager>.Get().RegisterState(new D2GameStateBattle());
        cs.Singleton<cs.GameStateManager>.Get().RegisterState(new WSWGameStateLoading());

        // The name must match GetName of a registered state; D2GameStatePreLoading returns
        // "PreLoading".
        cs.Singleton<cs.GameStateManager>.Get().SetCurrentState("PreLoading");
    }
}
