/*
 * Static formatting helpers for printed reports. They wrap text into rows of limited width, pad
 * and split fixed-width fields, and format money amounts and date strings. StrSplitWords breaks
 * long lines at spaces through processEachWord. A word that is too long for one row goes through
 * processWord, which falls back to StrSplit200 for hard cuts. The helpers share no state, so they
 * can be called in any order.
 */
using System;
using System.Text;
using System.Collections;


namespace obveza.Tools
{
    public static class GenerateReportsHelper
    {
        /// <summary>
        /// Splits on '\n' and cuts each line longer than KolSymbol into chunks of KolSymbol. A
        /// chunk that would end mid-word is cut back to its last space when that space is among the
        /// chunk's final five characters. Pieces are joined with char 4 and split again at the end.
        /// Trace with KolSymbol 10 and "hello worldwide": the first chunk "hello worl" has a space
        /// at 5 and the next character is 'd', so "hello" is emitted. Then "worldwide" fits and is
        /// emitted whole. Null or empty input returns null, not an empty array.
        /// </summary>
        public static String[] StrSplit200(string Stroka, int KolSymbol)
        {
            StringBuilder Res = new StringBuilder("");
            string[] result = null;
            if (String.IsNullOrEmpty(Stroka))
                return result;
            string[] re = Stroka.Split('\n');
            foreach (string sre in re)
            {
                if (sre.Length <= KolSymbol)
                {
                    Res.Append(sre);
                    Res.Append((char)4);
                }
                else
                    for (int i = 0; i < sre.Length; i += KolSymbol)
                    {
                        int len = KolSymbol < (sre.Length - i) ? KolSymbol : (sre.Length - i);
                        string tmp = sre.Substring(i, len);
                        int pos = tmp.LastIndexOf(' ');
                        // The cut-back applies only when more text follows the chunk and the
                        // character right after the chunk is not a space. A chunk that already
                        // ends at a word boundary is kept whole.
                        if (KolSymbol < (sre.Length - i) && sre.Substring(i, len + 1)[sre.Substring(i, len + 1).Length - 1] != ' '
                            && pos >= 0 && tmp.Length - pos < 6)
                        {
                            Res.Append(tmp.Substring(0, pos));
                            Res.Append((char)4);
                            // The loop then adds KolSymbol, so the next chunk starts one past the
                            // space. In the trace: i = 0 - 5 + 1 = -4, and -4 + 10 = 6.
                            i = i - (tmp.Length - pos) + 1;
                            continue;
                        }
                        Res.Append(tmp + (char)4);
                    }
            }
            // Trimming the separator removes empty pieces at the very start and end, such as those
            // from leading or trailing blank lines. Empty lines in the middle stay as empty rows.
            Res = new StringBuilder(Res.ToString().Trim((char)4));
            result = Res.ToString().Split((char)4);
            return result;
        }

        /// <summary>
        /// Unlike StrSplit200, null or empty input gives an empty array. Lines that fit are kept as
        /// they are. Only longer lines are word-wrapped.
        /// </summary>
        public static String[] StrSplitWords(string Stroka, int KolSymbol)
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            if (String.IsNullOrEmpty(Stroka))
                return result.ToArray();
            string[] re = Stroka.Split('\n');
            foreach (string sre in re)
            {
                if (sre.Length <= KolSymbol)
                {
                    result.Add(sre);
                    continue;
                }
                processEachWord(result, sre, KolSymbol);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Packs words greedily into rows of mas. A word is added only while the row length plus
        /// the word is strictly below maxRowLength. Each added word carries a trailing space. Trace
        /// with max 10 and "aa bbbb cccccc": the row becomes "aa bbbb " (8 characters). Then 8 + 6
        /// is not below 10, so that row is flushed and "cccccc " starts the next one. The final
        /// piece is always flushed after the last word.
        /// </summary>
        static void processEachWord(System.Collections.Generic.List<string> mas, string str, int maxRowLength)
        {
            string[] strPieces = str.Split(' ');
            StringBuilder curStr = new StringBuilder();
            for (int i = 0; i < strPieces.Length; i++)
            {
                if ((curStr.Length + strPieces[i].Length) < maxRowLength)
                    curStr.Append(strPieces[i] + " ");
                else
                {
                    if (curStr.Length > 0)
                        mas.Add(curStr.ToString());
                    curStr.Clear();
                    // The word that did not fit starts the new row. If it is longer than a whole
                    // row, processWord has already emitted its leading pieces as rows.
                    curStr.Append(processWord(mas, strPieces[i], maxRowLength));
                }
                if (i == strPieces.Length - 1)
                {
                    mas.Add(curStr.ToString());
                    curStr.Clear();
                }
            }
        }

        /// <summary>
        /// A word that fits is returned with a trailing space to open a new row. A longer word
        /// contains no spaces, so StrSplit200 cuts it into hard pieces of maxRowLength. All pieces
        /// but the last are added to mas, and the last piece is returned without a space.
        /// </summary>
        static string processWord(System.Collections.Generic.List<string> mas, string word, int maxRowLength)
        {
            if (word.Length <= maxRowLength)
                return word + " ";
            string[] tmpMas = GenerateReportsHelper.StrSplit200(word, maxRowLength);
            for (int i = 0; i < tmpMas.Length - 1; i++)
                mas.Add(tmpMas[i]);
            return tmpMas[tmpMas.Length - 1];
        }

        public static String StringToDate(String date)
        {
            // Empty input yields a single space rather than an empty string.
            if (String.IsNullOrEmpty(date)) return " ";
            return Convertor.ConvertDate(date);
        }

        /// <summary>
        /// Treats the last two digits as the fractional part. When bMinus is false the sign is
        /// removed. Short values are zero-padded to at least three digits so a separator can go
        /// before the last two: "7" becomes "007", and "-5" becomes "-005". Any mode other than 1
        /// to 4 returns the padded digits without a separator.
        /// </summary>
        public static String strSumma(string summa, int mode, bool bMinus)
        {
            string result = summa?.Trim();
            if (String.IsNullOrEmpty(result)) return "";
            if (!bMinus)
                result = result.Trim('-');

            if (result.Length == 0)
                return result;
            if (result[0] == '-')
            {
                if (result.Length < 4)
                    result = result.Trim('-').PadLeft(3, '0').PadLeft(4, '-');
            }
            else
            {
                if (result.Length < 3)
                    result = result.PadLeft(3, '0');
            }
            switch (mode)
            {
                case 1:			// вставка разделителя рубли/копейки
                    // For example, "12345" becomes "123-45".
                    result = result.Insert(result.Length - 2, "-");
                    break;
                case 2:			// Выдача наименования валюты (рубли вместо отдельных рублей)
                    // The units denotation goes between whole and fractional digits, and the parts
                    // denotation is appended at the end. Both come from resources.
                    result = result.Insert(result.Length - 2, Properties.Resource.commMoneyUnitsShortDenote) + Properties.Resource.commMoneyPartsShortDenote;
                    break;
                case 3:
                    result = result.Insert(result.Length - 2, ".");
                    break;
                case 4:
                    result = result.Insert(result.Length - 2, ",");
                    break;
            }
            return result;
        }

        /// <summary>
        /// Always returns exactly KolStrok strings of KolSymbol characters each. Str is prefixed
        /// first, and the text is then space-padded to the full block. Characters beyond
        /// KolSymbol*KolStrok are dropped. Example: "abcde" with 2 and 3 gives "ab", "cd" and "e ".
        /// </summary>
        public static String[] StrSplit(string Stroka, int KolSymbol, int KolStrok, string Str)
        {
            ArrayList al = new ArrayList(KolStrok);

            if (Stroka == null) { Stroka = ""; }
            Stroka = Str != null ? Str + Stroka : Stroka;

            Stroka = Stroka.PadRight(KolSymbol* KolStrok);
            for (int i = 0; i < KolStrok; i++)
            {
                al.Add(Stroka.Substring(i* KolSymbol, KolSymbol));
            }
            return (string[])al.ToArray(typeof(string));
        }

        /// <summary>
        /// Cuts into splitLen pieces and leaves the remainder unpadded. Empty strings are appended
        /// until there are at least pStrCount items, and longer results are never truncated.
        /// Example: "abcde" with 2 and 4 gives "ab", "cd", "e" and "". Null or empty input returns
        /// a single "" and ignores pStrCount.
        /// </summary>
        public static String[] StrSplit(string inputStr, int splitLen,int pStrCount)
        {
            if (String.IsNullOrEmpty(inputStr)) return new String[] { "" };

            ArrayList result = new ArrayList();
            int count = inputStr.Length / splitLen;
            int i = 0;
            for (i = 0; i < count; i++)
            {
                result.Add(inputStr.Substring(i * splitLen, splitLen));
            }
            if (inputStr.Length % splitLen > 0)
                result.Add(inputStr.Substring(i * splitLen));
            while (result.Count < pStrCount)
            {
                result.Add("");
            }

            return (string[])result.ToArray(typeof(string));
        }

        public static String StringToDateTime(String strDateTime, bool useTransTime, string dateTimeFormat = "dd.MM.yyyy HH:mm:ss")
        {
            if (String.IsNullOrEmpty(strDateTime)) return " ";

            try
            {
                // AdjustToUniversal makes the parsed value UTC. A string with an offset is
                // converted to UTC; without useTransTime the UTC time is what gets formatted.
                var dateTime = DateTime.Parse(strDateTime, null, System.Globalization.DateTimeStyles.AdjustToUniversal);
                if (useTransTime) { dateTime = dateTime.ToLocalTime(); }
                return dateTime.ToString(dateTimeFormat);
            }
            catch { return strDateTime; }
        }

        public static String DisplaySymbols(int numberOfSymbols, char symbol)
        {
            return new String(symbol, numberOfSymbols);
        }
    }
}
