/*
 * Exposes cs.EAssetUpdateState to Lua in the same way. Register builds a table of read-only
 * members and an IntToEnum function between BeginEnum and EndEnum, then installs CheckType and
 * Push as the generic check and push delegates for this enum type.
 */
using System;
using LuaInterface;
public class cs_EAssetUpdateStateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(cs.EAssetUpdateState));
		// The null setter keeps each member read-only, and its getter pushes the constant and
		// returns 1 as its result count.
		L.RegVar("Invalid", new LuaCSFunction(cs_EAssetUpdateStateWrap.get_Invalid), null);
		L.RegVar("DownloadNewAPP", new LuaCSFunction(cs_EAssetUpdateStateWrap.get_DownloadNewAPP), null);
		L.RegVar("UpdateAssetBundle", new LuaCSFunction(cs_EAssetUpdateStateWrap.get_UpdateAssetBundle), null);
		L.RegVar("Error", new LuaCSFunction(cs_EAssetUpdateStateWrap.get_Error), null);
		L.RegVar("Finished", new LuaCSFunction(cs_EAssetUpdateStateWrap.get_Finished), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(cs_EAssetUpdateStateWrap.IntToEnum));
		L.EndEnum();
		// This is set after EndEnum, and the assignment replaces any delegate already stored for
		// this enum.
		TypeTraits<cs.EAssetUpdateState>.Check = new Func<IntPtr, int, bool>(cs_EAssetUpdateStateWrap.CheckType);
		StackTraits<cs.EAssetUpdateState>.Push = new Action<IntPtr, cs.EAssetUpdateState>(cs_EAssetUpdateStateWrap.Push);
	}
	private static void Push(IntPtr L, cs.EAssetUpdateState arg)
	{
		ToLua.Push(L, arg);
	}
	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(cs.EAssetUpdateState), L, pos);
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Invalid(IntPtr L)
	{
		ToLua.Push(L, cs.EAssetUpdateState.Invalid);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DownloadNewAPP(IntPtr L)
	{
		ToLua.Push(L, cs.EAssetUpdateState.DownloadNewAPP);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UpdateAssetBundle(IntPtr L)
	{
		ToLua.Push(L, cs.EAssetUpdateState.UpdateAssetBundle);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Error(IntPtr L)
	{
		ToLua.Push(L, cs.EAssetUpdateState.Error);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Finished(IntPtr L)
	{
		ToLua.Push(L, cs.EAssetUpdateState.Finished);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Fractional numbers truncate toward zero, so 3.7 becomes 3, and a non-number argument
		// reads as 0.
		int arg = (int)LuaDLL.lua_tonumber(L, 1);
		// No range check happens here, so an int outside the declared members still becomes a
		// cs.EAssetUpdateState value.
		cs.EAssetUpdateState arg2 = (cs.EAssetUpdateState)arg;
		ToLua.Push(L, arg2);
		return 1;
	}
}
