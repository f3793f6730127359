/*
 * Helpers that prepare string fields for syslog output. A blank field is swapped for a replacement
 * and an over-long one is cut to a maximum length. SD-NAME text keeps only printable ASCII
 * characters from 33 to 126, further filtered by the serializer's allowed-character check.
 */
using System;

namespace obveza.Logs.SysLog.Serialization
{
    internal static class StringExtensions
    {
        #region Methods

        public static string FormatSyslogField(
            this string parString,
            string parReplacementValue,
            int? parMaxLength = null)
        {
            // Null, empty or whitespace-only input returns the replacement as it is, even when the
            // replacement is longer than parMaxLength. Example: "  " with "-" gives "-".
            if (parString.IsNullOrWhitespace())
            {
                return parReplacementValue;
            }

            if (parMaxLength.HasValue && parString.Length > parMaxLength.Value)
            {
                return parString.Substring(0, parMaxLength.Value);
            }

            return parString;
        }

        internal static string RemoveNonAsciiChars(
            this string parString, char[] parCharBuffer, bool parSdName = false)
        {
            int charCount = 0;
            for (int i = 0; i < parString.Length; ++i)
            {
                char chCurrent = parString[i];
                if (chCurrent >= 33 && chCurrent <= 126)
                {
                    if (!parSdName || SyslogRfc5424MessageSerializer.isAllowedChar(chCurrent))
                        parCharBuffer[charCount++] = chCurrent;
                }
            }
            return new String(parCharBuffer, 0, charCount);
        }


        public static string FormatSyslogSdNameField(
            this string parString, char[] parCharBuffer)
        {
            // Truncation to 32 runs before filtering, so the result is at most 32 characters and
            // can be shorter after removals.
            return parString.FormatSyslogField("-", 32).RemoveNonAsciiChars(parCharBuffer, true);
        }

        public static bool IsNullOrWhitespace(this string parValue)
        {
            if (parValue == null)
            {
                return true;
            }

            return string.IsNullOrEmpty(parValue.Trim());
        }

        #endregion Methods
    }
}
