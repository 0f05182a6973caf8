/// <summary>
/// Event ids numbered from 1000, so the later two are 1001 and 1002.
/// </summary>
public enum ED2EventID
{
    EID_D2_Net_RequestDisconnect = 1000,
    EID_D2_Net_ReconnectFail,
    EID_D2_Net_ReenterBattleFail,
}
