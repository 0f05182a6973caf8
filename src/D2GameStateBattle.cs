/*
 * Game state named "Battle" whose enter and leave always succeed; each tick is forwarded to the
 * D2BattleMain singleton.
 */
using UnityEngine;

public class D2GameStateBattle : cs.GameState
{
	string m_strName = "Battle";

	public override string GetName()
	{
		return m_strName;
	}

	public override bool OnEnterState(cs.GameState a_preState)
	{
		return true;
	}

	public override bool OnLeaveState(cs.GameState a_nextState)
	{
		return true;
	}

	public override void Tick (float a_fElapsed)
	{
		cs.Singleton<D2BattleMain>.Get().Tick (a_fElapsed);
	}
}
