/*
 * Tests cs.EventSystem. Each event has both an id and a name, and listeners can be added by
 * either. Events are delivered at once or queued until the next tick. The queue is capped by
 * Setting.MaxEventCount. A Lua function wrapped by DelegateFactory serves as a listener. Listeners
 * receive Event objects that carry id, name and args.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LuaInterface;
using UnityEngine.Events;
using Xunit;

public class EventsTests
{
    [Fact]
    public void Events_DefinedEventSentNowOrOnNextTick()
    {
        using (TestWorld world = new TestWorld())
        {
            cs.EventSystem events = cs.Singleton<cs.EventSystem>.Get();
            List<cs.Event> listGot = new List<cs.Event>();
            events.DefineEvent(5001, "TestEvent");
            // Defining 5001 first lets a listener added by id also get events sent by name.
            events.AddListener(5001, e => listGot.Add(e));

            events.SendEventImmediate(5001);
            // Sent by name with one argument; both sends reach the listener with id and name
            // filled in.
            events.SendEventImmediate("TestEvent", 7);
            Assert.Equal(2, listGot.Count);
            Assert.All(listGot, e => { Assert.Equal(5001, e.id); Assert.Equal("TestEvent", e.name); });
            Assert.Empty(listGot[0].args);
            Assert.Equal(new object[] { 7 }, listGot[1].args);

            listGot.Clear();
            // SendEvent only queues; both events arrive on the next Tick, in the order sent.
            events.SendEvent("TestEvent", "a");
            events.SendEvent(5001, "b");
            Assert.Empty(listGot);
            world.Tick();
            Assert.Equal(new[] { "a", "b" }, listGot.Select(e => (string)e.args[0]));
        }
    }

    [Fact]
    public void Events_NoMoreThanMaxEventCountWait()
    {
        using (TestWorld world = new TestWorld())
        {
            cs.EventSystem events = cs.Singleton<cs.EventSystem>.Get();
            int nGot = 0;
            events.AddListener("Flood", e => ++nGot);
            int nMax = cs.Setting.Get().MaxEventCount;
            Assert.Equal(1500, nMax);
            // One more than the maximum is queued, and only MaxEventCount reach the listener on
            // the tick.
            for (int i = 0; i <= nMax; ++i)
                events.SendEvent("Flood");
            world.Tick();
            Assert.Equal(nMax, nGot);
        }
    }

    [Fact]
    public void Events_LuaListenerLikeAnyOtherAndRemovedGetsNothing()
    {
        using (TestWorld world = new TestWorld())
        {
            string strPath = Path.Combine(world.dataPath, "listener.lua");
            Directory.CreateDirectory(world.dataPath);
            // The Lua listener counts calls and records name, id and first argument; e.args[1]
            // must be "x" for the check below.
            File.WriteAllText(strPath, "count = 0\nfunction onPing(e) count = count + 1; got = e.name .. \",\" .. e.id .. \",\" .. e.args[1] end\n");
            LuaState lua = cs.Singleton<cs.LuaManager>.Get().luaState;
            lua.DoFile(strPath);

            cs.EventSystem events = cs.Singleton<cs.EventSystem>.Get();
            int nCsGot = 0;
            UnityAction<cs.Event> csListener = e => ++nCsGot;
            // The removal below passes a delegate from a separate CreateDelegate call, and the
            // test expects it to remove this listener.
            events.AddListener("Ping", (UnityAction<cs.Event>)DelegateFactory.CreateDelegate(typeof(UnityAction<cs.Event>), lua.GetFunction("onPing")));
            events.AddListener("Ping", csListener);
            // Although the listeners were added by name before this definition, the delivered
            // event still reports id 5002.
            events.DefineEvent(5002, "Ping");
            events.SendEventImmediate("Ping", "x");
            Assert.Equal(1.0, lua.GetTable("_G")["count"]);
            Assert.Equal("Ping,5002,x", lua.GetTable("_G")["got"]);
            Assert.Equal(1, nCsGot);

            // Removed while an event waits: the queued event reaches neither.
            events.SendEvent("Ping");
            events.RemoveListener("Ping", (UnityAction<cs.Event>)DelegateFactory.CreateDelegate(typeof(UnityAction<cs.Event>), lua.GetFunction("onPing")));
            events.RemoveListener("Ping", csListener);
            world.Tick();
            events.SendEventImmediate("Ping");
            // Both counts stay at 1 after the tick and a fresh immediate send.
            Assert.Equal(1.0, lua.GetTable("_G")["count"]);
            Assert.Equal(1, nCsGot);
        }
    }
}
