/*
 * Runs GameStateManager through its registered states inside a TestWorld and checks what each
 * transition does. Login emits device info on the next tick, only the Battle state plays queued
 * sync frames, and Loading sets a Lua flag. ProbeState records the neighbour states handed to its
 * enter and leave hooks. The second test uses it to show that an unknown state name is refused
 * without leaving the current state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using lockstep.proto;
using UnityEngine;
using Xunit;

public class StatesTests
{
    /// <summary>
    /// Records the states passed to its hooks and accepts every change.
    /// </summary>
    class ProbeState : cs.GameState
    {
        public cs.GameState m_preState;
        public cs.GameState m_nextState;

        public override string GetName() { return "Probe"; }
        public override bool OnEnterState(cs.GameState a_preState) { m_preState = a_preState; return true; }
        public override bool OnLeaveState(cs.GameState a_nextState) { m_nextState = a_nextState; return true; }
    }

    [Fact]
    public void States_LoginMainBattleLoadingRunFromTheWorld()
    {
        string strModel = SystemInfo.deviceModel;
        // A fixed model makes the DeviceInfo text predictable; the real value is put back in
        // finally.
        SystemInfo.deviceModel = "TestPhone";
        try
        {
            using (TestWorld world = new TestWorld())
            {
                cs.GameStateManager states = cs.Singleton<cs.GameStateManager>.Get();
                List<object[]> listDebug = new List<object[]>();
                cs.Singleton<cs.EventSystem>.Get().AddListener("DebugContent", e => listDebug.Add(e.args));
                Assert.True(states.SetCurrentState("Login"));
                // Entering Login sends nothing by itself; the event comes with the next tick.
                Assert.Empty(listDebug);
                world.Tick();
                object[] args = Assert.Single(listDebug);
                Assert.Equal("DeviceInfo", args[0]);
                // The text carries the model set above and 768*1366.
                Assert.Equal("设备模型：TestPhone\n设备分辨率：768*1366", args[1]);

                // A frame waits in the battle's frame sync; only the Battle state's Tick plays it.
                D2FrameSyncManager sync = cs.Singleton<D2BattleMain>.Get().frameSyncManager;
                int nPlayed = 0;
                sync.onFramePlay += f => ++nPlayed;
                // The sync is started before one frame, id 0, is handed in as a serialized packet.
                sync.StartFrame();
                FrameSynchronizationDataRsp rsp = new FrameSynchronizationDataRsp();
                rsp.frameDatas.Add(new FrameData { frameId = 0, frameSynProcess = 0 });
                byte[] data = cs.CSPacket.Serialize(rsp);
                sync.OnFramesReceived(0, data, data.Length);
                Assert.True(states.SetCurrentState("Main"));
                world.Tick(3);
                // Three ticks in Main leave the frame unplayed.
                Assert.Equal(0, nPlayed);
                Assert.True(states.SetCurrentState("Battle"));
                world.Tick(3);
                Assert.Equal(1, nPlayed);

                Assert.True(states.SetCurrentState("Loading"));
                Assert.Equal("Loading", states.currentState.GetName());
                Assert.Equal(true, cs.Singleton<cs.LuaManager>.Get().luaState.GetTable("_G")["InitMainSceneLoaded"]);
            }
        }
        finally
        {
            SystemInfo.deviceModel = strModel;
        }
    }

    [Fact]
    public void States_NeighboursPassedAndUnknownNameChangesNothing()
    {
        using (TestWorld world = new TestWorld())
        {
            cs.GameStateManager states = cs.Singleton<cs.GameStateManager>.Get();
            cs.GameState preLoading = states.currentState;
            ProbeState probe = new ProbeState();
            states.RegisterState(probe);
            Assert.True(states.SetCurrentState("Probe"));
            // RegisterState makes the name usable, and the probe receives PreLoading as the state
            // it left.
            Assert.Same(preLoading, probe.m_preState);

            TextWriter oldError = Console.Error;
            StringWriter error = new StringWriter();
            Console.SetError(error);
            try
            {
                // An unknown name returns false and writes the name to standard error.
                Assert.False(states.SetCurrentState("NoSuchState"));
            }
            finally
            {
                Console.SetError(oldError);
            }
            Assert.Contains("NoSuchState", error.ToString());
            Assert.Same(probe, states.currentState);
            // The current state is kept, and its leave hook was never called.
            Assert.Null(probe.m_nextState);

            Assert.True(states.SetCurrentState("Main"));
            // Leaving the probe passes the new Main state to its leave hook.
            Assert.Equal("Main", probe.m_nextState.GetName());
        }
    }
}
