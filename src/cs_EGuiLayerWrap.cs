/*
 * Publishes cs.EGuiLayer to Lua as a table holding its seven members as read-only values and an
 * IntToEnum function. It then registers CheckType and Push so generic ToLua code can validate and
 * push values of this enum. Register is the only public method, and the rest are callbacks that
 * Lua invokes.
 */
using System;
using LuaInterface;
public class cs_EGuiLayerWrap
{
	public static void Register(LuaState L)
	{
		// Everything registered before EndEnum lands in this enum's table.
		L.BeginEnum(typeof(cs.EGuiLayer));
		L.RegVar("Bottom", new LuaCSFunction(cs_EGuiLayerWrap.get_Bottom), null);
		L.RegVar("Low", new LuaCSFunction(cs_EGuiLayerWrap.get_Low), null);
		L.RegVar("Middle", new LuaCSFunction(cs_EGuiLayerWrap.get_Middle), null);
		L.RegVar("High", new LuaCSFunction(cs_EGuiLayerWrap.get_High), null);
		L.RegVar("Top", new LuaCSFunction(cs_EGuiLayerWrap.get_Top), null);
		L.RegVar("TopMost", new LuaCSFunction(cs_EGuiLayerWrap.get_TopMost), null);
		L.RegVar("Debug", new LuaCSFunction(cs_EGuiLayerWrap.get_Debug), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(cs_EGuiLayerWrap.IntToEnum));
		L.EndEnum();
		TypeTraits<cs.EGuiLayer>.Check = new Func<IntPtr, int, bool>(cs_EGuiLayerWrap.CheckType);
		StackTraits<cs.EGuiLayer>.Push = new Action<IntPtr, cs.EGuiLayer>(cs_EGuiLayerWrap.Push);
	}
	private static void Push(IntPtr L, cs.EGuiLayer arg)
	{
		ToLua.Push(L, arg);
	}
	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(cs.EGuiLayer), L, pos);
	}
	/// <summary>
	/// Each getter pushes one constant and returns 1, the count of values it leaves for Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Bottom(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiLayer.Bottom);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Low(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiLayer.Low);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Middle(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiLayer.Middle);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_High(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiLayer.High);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Top(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiLayer.Top);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopMost(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiLayer.TopMost);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Debug(IntPtr L)
	{
		ToLua.Push(L, cs.EGuiLayer.Debug);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Argument 1 is read as a double and truncated, so 4.0 and 4.9 both give 4.
		int arg = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast does not check membership, so any int becomes a cs.EGuiLayer.
		cs.EGuiLayer arg2 = (cs.EGuiLayer)arg;
		ToLua.Push(L, arg2);
		return 1;
	}
}
