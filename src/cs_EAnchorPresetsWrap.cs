/*
 * Exposes the enum cs.EAnchorPresets to Lua scripts as a table of read-only named values plus an
 * IntToEnum converter. Register must run against a LuaState while that state builds its bindings.
 * It opens the enum table, binds one getter per member, closes the table, and then installs
 * CheckType and Push into the generic TypeTraits and StackTraits slots. Those slots let generic
 * marshalling code test and push this enum without knowing its concrete type. Each getter, and
 * IntToEnum, leaves exactly one value on the Lua stack.
 */
using System;
using LuaInterface;
public class cs_EAnchorPresetsWrap
{
	public static void Register(LuaState L)
	{
		// The RegVar and RegFunction calls that follow attach to the table opened here, so they
		// must stay between BeginEnum and EndEnum.
		L.BeginEnum(typeof(cs.EAnchorPresets));
		// Passing null as the setter makes each member read-only from Lua, since only the getter
		// is bound.
		L.RegVar("TopLeft", new LuaCSFunction(cs_EAnchorPresetsWrap.get_TopLeft), null);
		L.RegVar("TopCenter", new LuaCSFunction(cs_EAnchorPresetsWrap.get_TopCenter), null);
		L.RegVar("TopRight", new LuaCSFunction(cs_EAnchorPresetsWrap.get_TopRight), null);
		L.RegVar("MiddleLeft", new LuaCSFunction(cs_EAnchorPresetsWrap.get_MiddleLeft), null);
		L.RegVar("MiddleCenter", new LuaCSFunction(cs_EAnchorPresetsWrap.get_MiddleCenter), null);
		L.RegVar("MiddleRight", new LuaCSFunction(cs_EAnchorPresetsWrap.get_MiddleRight), null);
		L.RegVar("BottomLeft", new LuaCSFunction(cs_EAnchorPresetsWrap.get_BottomLeft), null);
		L.RegVar("BottonCenter", new LuaCSFunction(cs_EAnchorPresetsWrap.get_BottonCenter), null);
		L.RegVar("BottomRight", new LuaCSFunction(cs_EAnchorPresetsWrap.get_BottomRight), null);
		L.RegVar("BottomStretch", new LuaCSFunction(cs_EAnchorPresetsWrap.get_BottomStretch), null);
		L.RegVar("VertStretchLeft", new LuaCSFunction(cs_EAnchorPresetsWrap.get_VertStretchLeft), null);
		L.RegVar("VertStretchRight", new LuaCSFunction(cs_EAnchorPresetsWrap.get_VertStretchRight), null);
		L.RegVar("VertStretchCenter", new LuaCSFunction(cs_EAnchorPresetsWrap.get_VertStretchCenter), null);
		L.RegVar("HorStretchTop", new LuaCSFunction(cs_EAnchorPresetsWrap.get_HorStretchTop), null);
		L.RegVar("HorStretchMiddle", new LuaCSFunction(cs_EAnchorPresetsWrap.get_HorStretchMiddle), null);
		L.RegVar("HorStretchBottom", new LuaCSFunction(cs_EAnchorPresetsWrap.get_HorStretchBottom), null);
		L.RegVar("StretchAll", new LuaCSFunction(cs_EAnchorPresetsWrap.get_StretchAll), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(cs_EAnchorPresetsWrap.IntToEnum));
		L.EndEnum();
		// These static slots hold one delegate per enum type, so calling Register again replaces
		// them rather than adding to them.
		TypeTraits<cs.EAnchorPresets>.Check = new Func<IntPtr, int, bool>(cs_EAnchorPresetsWrap.CheckType);
		StackTraits<cs.EAnchorPresets>.Push = new Action<IntPtr, cs.EAnchorPresets>(cs_EAnchorPresetsWrap.Push);
	}
	/// <summary>
	/// Delegate target for StackTraits that forwards the value to ToLua.Push.
	/// </summary>
	private static void Push(IntPtr L, cs.EAnchorPresets arg)
	{
		ToLua.Push(L, arg);
	}
	/// <summary>
	/// Reports whether the value at stack index pos counts as a cs.EAnchorPresets, as judged by
	/// TypeChecker.CheckEnumType.
	/// </summary>
	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(cs.EAnchorPresets), L, pos);
	}
	/// <summary>
	/// The attribute marks the method as a native callback the Lua runtime can invoke under
	/// ahead-of-time compilation, and the returned 1 tells Lua that one result was pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopLeft(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.TopLeft);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopCenter(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.TopCenter);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopRight(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.TopRight);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MiddleLeft(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.MiddleLeft);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MiddleCenter(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.MiddleCenter);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MiddleRight(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.MiddleRight);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottomLeft(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.BottomLeft);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottonCenter(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.BottonCenter);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottomRight(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.BottomRight);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottomStretch(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.BottomStretch);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_VertStretchLeft(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.VertStretchLeft);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_VertStretchRight(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.VertStretchRight);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_VertStretchCenter(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.VertStretchCenter);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HorStretchTop(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.HorStretchTop);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HorStretchMiddle(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.HorStretchMiddle);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HorStretchBottom(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.HorStretchBottom);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_StretchAll(IntPtr L)
	{
		ToLua.Push(L, cs.EAnchorPresets.StretchAll);
		return 1;
	}
	/// <summary>
	/// Reads argument 1 as a Lua number and converts it to the enum.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// The cast to int truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1, and an
		// argument that is not a number reads as 0 under the Lua C API.
		int arg = (int)LuaDLL.lua_tonumber(L, 1);
		// A C# enum cast accepts any int, so a number with no matching member still yields a value
		// of the enum type instead of an error.
		cs.EAnchorPresets arg2 = (cs.EAnchorPresets)arg;
		ToLua.Push(L, arg2);
		return 1;
	}
}
