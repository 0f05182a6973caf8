/*
 * Entry game state named "PreLoading" that runs the preload Lua script on entry; its Tick is empty
 * and both transitions always succeed.
 */
using UnityEngine;

using cs;

public class D2GameStatePreLoading : GameState
{
	string m_strName = "PreLoading";

    public override string GetName()
    {
        return m_strName;
    }
    
    public override bool OnEnterState(GameState a_preState)
    {
        Singleton<LuaManager>.Get().DoFile("Engine/Preload/Scripts/PreloadData.lua");

        return true;
    }

    public override bool OnLeaveState(GameState a_nextState)
    {
        return true;
    }

    public override void Tick(float a_fElapsed)
    {
    }
}
