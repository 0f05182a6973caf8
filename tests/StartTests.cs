/*
 * Checks what TestWorld startup leaves behind. The game state manager must be in PreLoading, and a
 * Lua GameEvent table must hold every ED2EventID value. The PreloadDataLoaded flag and the Lua
 * enum tables for several cs enums must also be present. Three ticks then run.
 */
using LuaInterface;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_EntersPreLoadingAndLuaSeesEventsAndEnums()
    {
        using (TestWorld world = new TestWorld())
        {
            Assert.Equal("PreLoading", cs.Singleton<cs.GameStateManager>.Get().currentState.GetName());
            LuaState lua = cs.Singleton<cs.LuaManager>.Get().luaState;
            LuaTable gameEvent = lua.GetTable("GameEvent");
            // Every enum member must appear under its own name, compared as a double because Lua
            // numbers come back as double.
            foreach (ED2EventID id in System.Enum.GetValues(typeof(ED2EventID)))
                Assert.Equal((double)(int)id, gameEvent[id.ToString()]);
            Assert.Equal(true, lua.GetTable("_G")["PreloadDataLoaded"]);
            Assert.Equal((double)(int)cs.EGuiLayer.Top, lua.GetTable("cs.EGuiLayer")["Top"]);
            Assert.Equal((double)(int)cs.EAssetUpdateState.Finished, lua.GetTable("cs.EAssetUpdateState")["Finished"]);
            Assert.Equal((double)(int)cs.EAnchorPresets.StretchAll, lua.GetTable("cs.EAnchorPresets")["StretchAll"]);
            Assert.Equal((double)(int)cs.EGuiObjectType.SceneUI, lua.GetTable("cs.EGuiObjectType")["SceneUI"]);
            // Ticking three frames from PreLoading must not throw.
            world.Tick(3);
        }
    }
}
