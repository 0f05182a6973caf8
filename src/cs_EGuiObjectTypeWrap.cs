/*
 * Binds cs.EGuiObjectType for Lua: its three read-only members and IntToEnum go into one enum
 * table, and CheckType and Push are then stored as the type's generic check and push delegates.
 */
using System;
using LuaInterface;
public class cs_EGuiObjectTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(cs.EGuiObjectType));
		L.RegVar("UI", new LuaCSFunction(cs_EGuiObjectTypeWrap.get_UI), null);
		L.RegVar("Node", new LuaCSFunction(cs_EGuiObjectTypeWrap.get_Node), null);
		L.RegVar("SceneUI", new LuaCSFunction(cs_EGuiObjectTypeWrap.get_SceneUI), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(cs_EGuiObjectTypeWrap.IntToEnum));
		L.EndEnum();
		// These are assigned after the table is closed, and a later Register call overwrites them.
		TypeTraits<cs.EGuiObjectType>.Check = new Func<IntPtr, int, bool>(cs_EGuiObjectTypeWrap.CheckType);
		StackTraits<cs.EGuiObjectType>.Push = new Action<IntPtr, cs.EGuiObjectType>(cs_EGuiObjectTypeWrap.Push);
	}
	private static void Push(IntPtr L, cs.EGuiObjectType arg)
	{
		ToLua.Push(L, arg);
	}
	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(cs.EGuiObjectType), L, pos);
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UI(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiObjectType.UI);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Node(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiObjectType.Node);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SceneUI(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiObjectType.SceneUI);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// A fractional argument truncates toward zero, and an int with no matching member is still
		// pushed as a cs.EGuiObjectType.
		int arg = (int)LuaDLL.lua_tonumber(L, 1);
		cs.EGuiObjectType arg2 = (cs.EGuiObjectType)arg;
		ToLua.Push(L, arg2);
		return 1;
	}
}
