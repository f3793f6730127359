/*
 * Turns one SyslogMessage into an RFC 5424 line and writes it to a stream as UTF-8 in a single
 * Write. Serialize checks both arguments, builds the header, then the structured data, then the
 * message in a StringBuilder, and writes only at the end, so an exception while formatting leaves
 * the stream untouched.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace obveza.Logs.SysLog.Serialization
{
    /// <summary>
    /// RFC 5424 form: &lt;PRI&gt;1 TIMESTAMP HOSTNAME APP-NAME PROCID MSGID STRUCTURED-DATA MSG.
    /// STRUCTURED-DATA holds the StructuredDataElements; MSG is the text of the first Message
    /// element, in UTF-8.
    /// </summary>
    internal class SyslogRfc5424MessageSerializer : SyslogMessageSerializerBase, ISyslogMessageSerializer
    {
        private const string NILVALUE = "-";

        private readonly char[] _asciiCharBuffer = new char[255];

        /// <summary>
        /// SD-NAME characters: printable US-ASCII except '=', SP, ']' and '"'.
        /// </summary>
        public static bool isAllowedChar(char c)
        {
            return c >= 33 && c <= 126 && c != '=' && c != ']' && c != '"';
        }

        public void Serialize(SyslogMessage parMessage, Stream parStream)
        {
            if (parMessage == null)
                throw new ArgumentNullException(nameof(parMessage));
            if (parStream == null)
                throw new ArgumentNullException(nameof(parStream));

            var text = new StringBuilder();
            // The maximum lengths are the RFC 5424 limits for HOSTNAME (255), APP-NAME (48),
            // PROCID (128) and MSGID (32); a missing timestamp becomes "-", otherwise it has six
            // fractional digits and an offset written as +hh:mm.
            text.Append('<').Append(calculatePriority(parMessage.Facility, parMessage.Severity)).Append('>')
                .Append(parMessage.Version).Append(' ')
                .Append(parMessage.DateTimeOffset?.ToString("yyyy-MM-dd'T'HH:mm:ss.ffffffzzz", CultureInfo.InvariantCulture) ?? NILVALUE).Append(' ')
                .Append(headerField(parMessage.HostName, 255)).Append(' ')
                .Append(headerField(parMessage.AppName, 48)).Append(' ')
                .Append(headerField(parMessage.ProcId, 128)).Append(' ')
                .Append(headerField(parMessage.MsgId, 32)).Append(' ');

            // Listed once, so the emptiness test and the loop see the same items; null or no
            // elements gives a single "-", and elements follow each other without spaces, as [id1
            // a="1"][id2].
            var elements = parMessage.StructuredDataElements?.ToList();
            if (elements == null || elements.Count == 0) {
                text.Append(NILVALUE);
            } else {
                foreach (var element in elements) {
                    text.Append('[').Append(element.SdID.FormatSyslogSdNameField(_asciiCharBuffer));
                    foreach (var parameter in element.Parameters) {
                        // Backslashes are doubled first, because doing it after escaping quotes
                        // would double the backslashes just added: a"b must become a\"b, not
                        // a\\"b; a null value is written as "".
                        text.Append(' ').Append(parameter.Key.FormatSyslogSdNameField(_asciiCharBuffer)).Append("=\"")
                            .Append((parameter.Value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("]", "\\]"))
                            .Append('"');
                    }
                    text.Append(']');
                }
            }

            // Only the parameter values of the first Message element are used, joined by ": ", so
            // "disk" and "full" give " disk: full"; with no element or no values, MSG and its
            // leading space are left out.
            var message = parMessage.Message?.FirstOrDefault()?.Parameters.Values.ToArray();
            if (message != null && message.Length > 0) {
                text.Append(' ').Append(string.Join(": ", message));
            }

            var serialized = Encoding.UTF8.GetBytes(text.ToString());
            parStream.Write(serialized, 0, serialized.Length);
        }

        private string headerField(string value, int maxLength)
        {
            var field = value.FormatSyslogField(NILVALUE, maxLength).RemoveNonAsciiChars(_asciiCharBuffer);
            return field.Length == 0 ? NILVALUE : field;
        }
    }
}
