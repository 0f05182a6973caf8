/*
 * Game state named "Login". On entry it sends a DebugContent event with the device model and
 * screen resolution, and both enter and leave always succeed.
 */
using cs;

/// <summary>
/// 登录状态
/// </summary>
public class D2GameStateLogin : GameState
{
    string m_strName = "Login";

    public override string GetName()
    {
        return m_strName;
    }

    public override bool OnEnterState(GameState a_preState)
    {
        // 设备分辨率信息
        Singleton<EventSystem>.Get().SendEvent("DebugContent", "DeviceInfo", string.Format("设备模型：{0}\n设备分辨率：{1}*{2}", UnityEngine.SystemInfo.deviceModel, UnityEngine.Screen.width, UnityEngine.Screen.height));
        return true;
    }

    public override bool OnLeaveState(GameState a_nextState)
    {
        return true;
    }
}
