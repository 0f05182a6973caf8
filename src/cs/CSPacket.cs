/*
 * Converts messages to and from protobuf bytes through protobuf-net, each call using its own
 * MemoryStream. A null message serializes to null, and a null buffer deserializes to default(T)
 * without touching any stream.
 */
namespace cs
{
    public class CSPacket
    {
        public static byte[] Serialize<T>(T msg)
        {
            byte[] data = null;
            if (msg != null)
            {
                using (System.IO.MemoryStream m = new System.IO.MemoryStream())
                {
                    ProtoBuf.Serializer.Serialize(m, msg);
                    data = m.ToArray();
                }
            }
            return data;
        }

        /// <summary>
        /// This overload is for callers that hold only an object; the runtime type of msg picks the
        /// protobuf contract.
        /// </summary>
        public static byte[] Serialize(object msg)
        {
            byte[] data = null;
            if (msg != null)
            {
                using (System.IO.MemoryStream m = new System.IO.MemoryStream())
                {
                    ProtoBuf.Serializer.NonGeneric.Serialize(m, msg);
                    data = m.ToArray();
                }
            }
            return data;
        }

        public static T Deserialize<T>(byte[] message, int a_nStart, int a_nLength)
        {
            T result = default(T);
            if (message != null)
            {
                // Reads only the slice that starts at a_nStart and runs for a_nLength bytes, so
                // the message can sit inside a larger buffer.
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(message, a_nStart, a_nLength))
                {
                    result = ProtoBuf.Serializer.Deserialize<T>(ms);
                }
            }
            return result;
        }
    }
}
