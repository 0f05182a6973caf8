/*
 * Registers the wrappers of the four cs enums with Lua, inside a cs module that is opened within
 * the first module.
 */
using LuaInterface;

public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        // Each BeginModule is closed by an EndModule in reverse order.
        L.BeginModule(null);
        L.BeginModule("cs");
        cs_EAnchorPresetsWrap.Register(L);
        cs_EAssetUpdateStateWrap.Register(L);
        cs_EGuiLayerWrap.Register(L);
        cs_EGuiObjectTypeWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
