/*
 * Turns any serializer's stream output into a byte array by serializing into a MemoryStream,
 * rewinding it and copying its full length. Both transports send these bytes.
 */
using System.IO;

namespace obveza.Logs.SysLog.Serialization
{
    internal static class SyslogMessageSerializerExtensions
    {
        public static byte[] Serialize(this ISyslogMessageSerializer parSerializer, SyslogMessage parMessage)
        {
            byte[] serialized;
            using (var ms = new MemoryStream())
            {
                parSerializer.Serialize(parMessage, ms);
                ms.Position = 0;
                serialized = new byte[ms.Length];
                ms.Read(serialized, 0, (int)ms.Length);
            }
            return serialized;
        }
    }
}
