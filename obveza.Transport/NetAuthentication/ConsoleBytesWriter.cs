/*
 * Logs text or bytes to the console for inspection. Each entry prints the prefix with the text,
 * with CRLF shown as the literal characters \r\n. It then prints the text re-encoded as ASCII in
 * lowercase hex, and finally a separator line.
 */
using System;
using System.Text;
using obveza.Transport.Properties;

namespace obveza.Transport.NetAuthentication
{
    internal static class ConsoleBytesWriter
    {
        public static void Write(string pref, byte[] buff)
        {
            // ASCII decoding turns bytes above 127 into '?', so the hex line shows 3f for them
            // instead of the raw byte.
            Write(pref, Encoding.ASCII.GetString(buff));
        }

        public static void Write(string pref, string str)
        {
            // A null string skips both data lines but still prints the separator.
            if (str != null)
            {
                Console.WriteLine("{0}: {1}", pref, str.Replace("\r\n", "\\r\\n"));
                Console.WriteLine(Resources.trnsLogData, StringAsBytes(str));
            }

            Console.WriteLine("------------------------------------------------------------------");
        }

        private static string StringAsBytes(String inc)
        {
            var strBytes = Encoding.ASCII.GetBytes(inc);
            var str = BytesToString(strBytes);
            return str;
        }

        private static string BytesToString(byte[] buff)
        {
            var str = new StringBuilder();
            foreach (var b in buff)
            {
                // "x2" gives two lowercase hex digits per byte, so 10 becomes "0a".
                str.Append(b.ToString("x2"));
            }

            return str.ToString();
        }
    }
}
