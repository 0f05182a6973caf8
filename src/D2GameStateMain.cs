/*
 * Game state named "Main" with no work on enter or leave; both transitions always succeed.
 */
using UnityEngine;

public class D2GameStateMain : cs.GameState
{
	string m_strName = "Main";
	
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
}
