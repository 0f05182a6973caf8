namespace cs
{
    public class CSNetAck
    {
        public int Cmd;
        public byte[] data;

        public CSNetAck(int a_nCmd)
        {
            Cmd = a_nCmd;
        }
    }

    /// <summary>
    /// The bytes that the next Lua message sends.
    /// </summary>
    public static class CSNetData
    {
        public static byte[] data;
    }

    public class CSHttpServer
    {
        public delegate void OnRespondDelegate(byte[] a_data);
    }
}
