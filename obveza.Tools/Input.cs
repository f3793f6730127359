/*
 * Shared date and time format strings, placeholder code constants and static helpers. The helpers
 * convert time strings between UTC and local time, validate request and answer numbers, normalize
 * blank strings and parse dates.
 */
using System;
namespace obveza.Tools
{
    public class Input
    {
        #region Константы и типы
        public struct Constants
        {

            public const string dateFormatA = "yyyy-MM-dd";
            public const string dateFormatF = "dd.MM.yyyy";
            public const string timeFormat = "HH:mm:ss";
            public const string timeFormatSOAP = "yyyy-MM-ddTHH:mm:ssZ";
            public const string dateTimeFormat = "dd.MM.yyyy HH:mm:ss";

            public const string anyUIS = "9999999999";
            public const string anySWIFT = "ZZZZRUZZZZZ";
            public const string anyTypeSWIFT = "99999";
            public const string anyTypeFS = "999999999999999";
        } 
        /// <summary>
        /// Selects which numeric range CheckDefCode accepts.
        /// </summary>
        public enum DefCode { REQUEST = 0, ANSWER = 1 };
        #endregion

        /// <summary>
        /// Возвращает время по заданному времени UTC в формате HH:mm:ss
        /// </summary>
        /// <param name="strUniTime">время по UTC</param>
        public static string GetLocalTime(string strUniTime)
        {
            // Null input throws inside the try and, like unparseable text, yields null. Empty
            // input also yields null. ToLocalTime treats a value without zone information as UTC.
            // Only the time of day is returned.
            try
            {
                string result = null;
                if (strUniTime.Length > 0)
                {
                    DateTime dtm = DateTime.Parse(strUniTime);
                    dtm = dtm.ToLocalTime();
                    result = dtm.ToString("HH:mm:ss");
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Возвращает время по UTC
        /// </summary>
        /// <param name="strLocalTime">локальное время</param>
        public static string GetUniTime(string strLocalTime)
        {
            // Mirror of GetLocalTime: ToUniversalTime treats a value without zone information as
            // local time. Null, empty or unparseable input yields null.
            try
            {
                string result = null;
                if (strLocalTime.Length > 0)
                {
                    DateTime dtm = DateTime.Parse(strLocalTime);
                    dtm = dtm.ToUniversalTime();
                    result = dtm.ToString("HH:mm:ss");
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

        public static string N2S(string str)
        {
            return str ?? "";
        }

        /// <summary>
        /// Проверяет номер запроса/ответа
        /// </summary>
        /// <param name="strCode">номер запроса/ответа</param>
        /// <param name="defCode"> запрос/ответ</param>
        public static bool CheckDefCode(string strCode, DefCode defCode)
        {
            short code;
            // Non-numeric text, or a number outside the short range, becomes 0. So "abc" passes as
            // a REQUEST but fails as an ANSWER. By contrast, 17 fails as a REQUEST and passes as
            // an ANSWER.
            if (!short.TryParse(strCode, out code))
                code = 0;
            switch (defCode)
            {
                case DefCode.REQUEST:
                    return (code >= 0 && code <= 16) || (code == 99);
                case DefCode.ANSWER:
                    return (code >= 1 && code <= 19) || (code == 99);
                default:
                    return false;
            }
        }

        public static string StringOrNull(string str)
        {
            // Only trailing whitespace is removed. Whitespace-only or null input becomes null.
            str = str?.TrimEnd();
            if (String.IsNullOrEmpty(str)) return null;
            return str;
        }


        public static DateTime StrToDate(string strDate)
        {
            try
            {
                // Requires exactly the dateFormatA layout. Null or non-matching input falls back
                // to the current local date and time, not to midnight.
                return DateTime.ParseExact(strDate, "yyyy-MM-dd", null);
            }
            catch
            {
                return DateTime.Now;
            }
        }

        public static bool IsCharContain(char[] buf, char data)
        {
            // A null buffer counts as not containing the character.
            if (buf == null) return false;
            foreach (char ch in buf)
                if (ch == data) return true;
            return false;
        }
    }
}
