/*
 * Checks how C# enums and delegates are bound to Lua, using one shared Lua script loaded into the
 * LuaManager singleton's state. _Load writes and runs the script inside a fresh TestWorld. _Create
 * wraps a global Lua function in a typed C# delegate through DelegateFactory, optionally with a
 * table passed as self. The tests then read globals set by the script, or call the delegates and
 * read the global seen that the recorder closures write.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LuaInterface;
using UnityEngine.Events;
using Xunit;

public class LuaBindingsTests
{
    /// <summary>
    /// Each recorder() call returns a new closure, so recInt, recString and recBytes are three
    /// distinct functions. Each one joins its arguments with commas into the global seen, printing
    /// the table obj as 'obj'.
    /// </summary>
    private const string SCRIPT = @"
top = cs.EGuiLayer.Top
converted = cs.EGuiLayer.IntToEnum(2.9)
writeOk = pcall(function() cs.EGuiLayer.Top = 99 end)
topAfter = cs.EGuiLayer.Top

obj = { k = 3 }
function isEven(n) return n % 2 == 0 end
function compare(a, b) return a - b end
function scale(self, n) return n * self.k end
local function recorder()
  return function(...)
    local parts = {}
    for i = 1, select('#', ...) do
      local v = select(i, ...)
      parts[i] = v == obj and 'obj' or tostring(v)
    end
    seen = table.concat(parts, ',')
  end
end
recInt, recString, recBytes = recorder(), recorder(), recorder()
";

    private static LuaState _Load(TestWorld a_world)
    {
        string strPath = Path.Combine(a_world.dataPath, "bindings.lua");
        // The data folder may not exist yet, and WriteAllText does not create it.
        Directory.CreateDirectory(a_world.dataPath);
        File.WriteAllText(strPath, SCRIPT);
        LuaState lua = cs.Singleton<cs.LuaManager>.Get().luaState;
        lua.DoFile(strPath);
        return lua;
    }

    private static T _Create<T>(LuaState a_lua, string a_strFunc, LuaTable a_self = null) where T : Delegate
    {
        LuaFunction func = a_lua.GetFunction(a_strFunc);
        // With a self table the delegate hands it to Lua ahead of the C# arguments, which
        // scale(self, n) and the 'obj,hi' record rely on.
        return (T)(a_self == null ? DelegateFactory.CreateDelegate(typeof(T), func) : DelegateFactory.CreateDelegate(typeof(T), func, a_self));
    }

    [Fact]
    public void Lua_EnumTablesAreReadOnlyNumbersAndIntToEnumTruncates()
    {
        using (TestWorld world = new TestWorld())
        {
            LuaTable g = _Load(world).GetTable("_G");
            // Lua numbers come back as double, so the enum value is compared as a double.
            Assert.Equal((double)(int)cs.EGuiLayer.Top, g["top"]);
            // IntToEnum(2.9) truncates to 2 rather than rounding to 3.
            Assert.Equal(2.0, g["converted"]);
            // false means the assignment raised an error inside pcall; the next check shows the
            // value stayed put.
            Assert.Equal(false, g["writeOk"]);
            Assert.Equal(g["top"], g["topAfter"]);
        }
    }

    [Fact]
    public void Lua_DelegatesPassArgumentsSelfFirstAndReturnResults()
    {
        using (TestWorld world = new TestWorld())
        {
            LuaState lua = _Load(world);
            LuaTable g = lua.GetTable("_G");
            LuaTable obj = lua.GetTable("obj");

            Assert.True(_Create<Predicate<int>>(lua, "isEven")(4));
            Assert.Equal(3, _Create<Comparison<int>>(lua, "compare")(5, 2));
            // scale(obj, 4) gives 4 * obj.k = 4 * 3 = 12.
            Assert.Equal(12, _Create<Func<int, int>>(lua, "scale", obj)(4));
            _Create<Action<int>>(lua, "recInt")(7);
            Assert.Equal("7", g["seen"]);
            _Create<UnityAction<string>>(lua, "recString", obj)("hi");
            Assert.Equal("obj,hi", g["seen"]);
            // The byte array reaches Lua as a string, so tostring shows ab between 1 and 2.
            _Create<Action<int, byte[], int>>(lua, "recBytes")(1, Encoding.UTF8.GetBytes("ab"), 2);
            Assert.Equal("1,ab,2", g["seen"]);
        }
    }

    [Fact]
    public void Lua_DelegateCacheUnregisteredTypeAndRemoveOne()
    {
        using (TestWorld world = new TestWorld())
        {
            LuaState lua = _Load(world);
            LuaFunction func = lua.GetFunction("recInt");
            Action<int> first = (Action<int>)DelegateFactory.CreateDelegate(typeof(Action<int>), func);
            Action<int> second = _Create<Action<int>>(lua, "recInt");
            // The same Target shows the factory hands out a cached wrapper for the same function
            // and delegate type.
            Assert.Same(first.Target, second.Target);

            // No binding exists for Func<string, string>, so creation throws instead of returning
            // null.
            Assert.Throws<LuaException>(() => DelegateFactory.CreateDelegate(typeof(Func<string, string>), func));

            Action<int> other = _Create<Action<int>>(lua, "recString");
            Delegate rest = DelegateFactory.RemoveDelegate(Delegate.Combine(first, second, other), func);
            // first and second share one target, yet only one of them is removed; the entry for
            // recString stays.
            Assert.Equal(new[] { first.Target, other.Target }, rest.GetInvocationList().Select(d => d.Target));
        }
    }
}
