using System.Text;

namespace obveza.MqTransport
{
    /// <summary>
    /// Fixed-length MQCHAR fields: blank-padded on the way in, as MQ expects, and read back whole.
    /// </summary>
    internal static class MqText
    {
        public static byte[] Field(string value, int length)
        {
            var result = new byte[length];
            for (int i = 0; i < length; i++)
                result[i] = (byte)' ';
            if (value != null)
                Encoding.ASCII.GetBytes(value, 0, System.Math.Min(value.Length, length), result, 0);
            return result;
        }

        public static string Text(byte[] field)
        {
            return field == null ? null : Encoding.ASCII.GetString(field).TrimEnd('\0');
        }
    }
}
