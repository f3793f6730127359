/*
 * Text helpers for money amounts, dates and numbers. SpellOut reads its argument as a count of
 * hundredths. It writes the last two digits as a number with their unit word and spells the rest
 * in resource words, three digits at a time. SpellPart gives the words for one group and PartName
 * the form of its unit word. ConvertDate turns yyyy-MM-dd or yyyyMMdd into dd.MM.yyyy through
 * parseDateTime. StrToSum builds on SumToStr and DelNoDigit to normalise a digit string and insert
 * a separator before the last two digits. ConvertToAnyBase and BytesToHexString format integers
 * and bytes.
 */
using System;
using obveza.Tools.Properties;

namespace obveza.Tools
{
    /// <summary>
    /// Класс, содержащий системные функции для ИС
    /// </summary>
    public static class Convertor
    {
        /// <summary>
        /// Функция возвращает представление одной части целой части суммы словами на русском
        /// </summary>
        /// <param name="nPart">Часть суммы</param>
        /// <param name="nIndex">Порядковый номер, начиная с единицы разряда</param>
        /// <returns>Строка, содержащая часть числа прописью</returns>
        private static String SpellPart(int nPart, int nIndex)
        {
            String strPart = "";
            // Splits a group in the range 0..999 into digits: 512 gives n100 = 5, n10 = 1 and n1 =
            // 2.
            int n100 = nPart / 100;
            int n1 = nPart % 10;
            int n10 = (nPart % 100) / 10;

            // The hundreds word is indexed by the hundreds digit minus one, so 512 picks the fifth
            // entry.
            if (n100 > 0)
                strPart = new[] { Resource.commNumericalHundreds1, Resource.commNumericalHundreds2, Resource.commNumericalHundreds3,
                                 Resource.commNumericalHundreds4, Resource.commNumericalHundreds5, Resource.commNumericalHundreds6,
                                 Resource.commNumericalHundreds7, Resource.commNumericalHundreds8, Resource.commNumericalHundreds9}[n100 - 1] + " ";
            if (n10 >= 2)
            {
                String[] des = {Resource.commNumericalDecades2, Resource.commNumericalDecades3, Resource.commNumericalDecades4,
                               Resource.commNumericalDecades5, Resource.commNumericalDecades6, Resource.commNumericalDecades7,
                               Resource.commNumericalDecades8, Resource.commNumericalDecades9};
                strPart += des[n10 - 2] + " ";
            }
            // Ten to nineteen use a single word from des1, indexed by the units digit. Index 0 is
            // ten, and 512 picks des1[2]. The units branch is then skipped.
            if (n10 == 1)
            {
                String[] des1 = {Resource.commNumericalDecades1,Resource.commNumlDecade1Units1, Resource.commNumlDecade1Units2, Resource.commNumlDecade1Units3,
                                 Resource.commNumlDecade1Units4, Resource.commNumlDecade1Units5, Resource.commNumlDecade1Units6,
                                 Resource.commNumlDecade1Units7, Resource.commNumlDecade1Units8, Resource.commNumlDecade1Units9};
                strPart += des1[n1] + " ";
            }
            else if (n1 > 0)
            {
                String[] ed = {Resource.commNumericalUnits1,Resource.commNumericalUnits2, Resource.commNumericalUnits3, Resource.commNumericalUnits4,
                              Resource.commNumericalUnits5, Resource.commNumericalUnits6, Resource.commNumericalUnits7,
                              Resource.commNumericalUnits8, Resource.commNumericalUnits9, Resource.commFemaleUnits1, Resource.commFemaleUnits2};
                // In the thousands group (nIndex 2), the units 1 and 2 take the two extra feminine
                // entries at ed[9] and ed[10] through n1 + 8. Every other case uses ed[n1 - 1].
                if (nIndex == 2)
                {
                    if (n1 == 1 || n1 == 2)
                        strPart += ed[n1 + 8];
                    else
                        strPart += ed[n1 - 1];
                }
                else
                    strPart += ed[n1 - 1];
                strPart += " ";
            }
            return strPart;
        }

        /// <summary>
        ///Функция возвращает окончание слова у суммы прописью
        /// </summary>
        /// <param name="nPart">Часть суммы</param>
        /// <param name="nIndex">Порядковый номер, начиная с единицы разряда</param>
        /// <returns>Строка, содержащая окончание у суммы прописью</returns>
        private static String PartName(int nPart, int nIndex)
        {
            // Rows are magnitudes: 0 is the hundredths, 1 the units, 2 the thousands, and 3 to 6
            // each add a further factor of 1000. Columns are the three word forms. Rows 3 to 6
            // build forms 2 and 3 by appending a shared ending.
            String[,] ord = {{Resource.commMultiplyFactor1e_2,Resource.commMultiplyFactor1e_2Form2,Resource.commMultiplyFactor1e_2Form3},
                            {Resource.commMultiplyFactor1e00,Resource.commMultiplyFactor1e00Form2,Resource.commMultiplyFactor1e00Form3},
                            {Resource.commMultiplyFactor1e03,Resource.commMultiplyFactor1e03Form2,Resource.commMultiplyFactor1e03Form3},
                            {Resource.commMultiplyFactor1e06,Resource.commMultiplyFactor1e06 + Resource.commWordFinalPart1,Resource.commMultiplyFactor1e06 + Resource.commWordFinalPart2},
                            {Resource.commMultiplyFactor1e09,Resource.commMultiplyFactor1e09 + Resource.commWordFinalPart1,Resource.commMultiplyFactor1e09 + Resource.commWordFinalPart2},
                            {Resource.commMultiplyFactor1e12,Resource.commMultiplyFactor1e12 + Resource.commWordFinalPart1,Resource.commMultiplyFactor1e12 + Resource.commWordFinalPart2},
                            {Resource.commMultiplyFactor1e15,Resource.commMultiplyFactor1e15 + Resource.commWordFinalPart1,Resource.commMultiplyFactor1e15 + Resource.commWordFinalPart2}};
            int n100 = nPart % 100;
            int n10 = nPart % 10;
            // The form is chosen from the last two digits. Values 5 to 19, or a last digit of 0 or
            // 5 to 9, take column 2 (12, 20, 47). A last digit of 1 takes column 0 (21). A last
            // digit of 2 to 4 takes column 1 (23).
            if ((n100 >= 5 && n100 < 20) || n10 == 0 || n10 >= 5)
                return ord[nIndex, 2];
            if (n10 == 1)
                return ord[nIndex, 0];
            return ord[nIndex, 1];
        }

        /// <summary>
        /// Функция возвращает представление целой части суммы словами на русском
        /// </summary>
        /// <param name="sum">Сумма в формате строки</param>
        /// <returns>Строка, содержащая целую часть суммы прописью</returns>
        public static String SpellOut(string sum)
        {
            string strRet;
            try
            {
                // Trace for "12345": n is 45, written as "45" with the hundredths word. iSum
                // becomes 123.45, so the int cast gives 123 for the units group. After the next
                // division iSum is 0.12345, below 1, so the loop does not run. The divisions are
                // decimal, and only the casts drop the fractions.
                decimal iSum = Convert.ToDecimal(sum);
                int n = (int)(iSum % 100);
                iSum /= 100;
                strRet = n.ToString("00") + " " + PartName(n, 0);
                n = (int)(iSum % 1000);
                iSum /= 1000;
                strRet = PartName(n, 1) + " " + strRet;
                // Zero units with nothing above them writes the zero word instead of an empty
                // group. For example, "5" gives zero units and "05" hundredths. When higher groups
                // exist, a zero units group stays empty, because SpellPart(0, 1) returns "".
                strRet = (n == 0 && iSum < 1 ? Resource.commNumericalUnits0 : SpellPart(n, 1)) + strRet;
                // Groups 2 to 6 match the rows of PartName. A group equal to 0 is omitted
                // entirely: "100000000" yields the millions group and the hundredths, with nothing
                // for thousands.
                for (int i = 2; i < 7 && iSum >= 1; i++)
                {
                    n = (int)(iSum % 1000);
                    iSum /= 1000;
                    if (n > 0)
                    {
                        strRet = SpellPart(n, i) + PartName(n, i) + " " + strRet;
                    }
                }
                var chars = strRet.ToCharArray();
                // Only the first character is upper-cased. The rest keep the casing of the
                // resources.
                chars[0] = Char.ToUpper(chars[0]);
                strRet = new string(chars);
            }
            catch
            {
                // Text that Convert.ToDecimal cannot parse, or a value too large for decimal, ends
                // here with the resource error text.
                strRet = Resource.commIncorrectSpellOutResult;
            }
            return strRet;
        }

        /// <summary>
        /// Функция преобразования даты из формата yyyy-MM-dd в формат dd.MM.yyyy
        /// </summary>
        /// <param name="date">Дата в формате yyyy-MM-dd - 2008-01-01</param>
        /// <returns>Дата в формате dd.MM.yyyy</returns>
        public static String ConvertDate(string date)
        {
            // Null or empty input is returned unchanged rather than as the error text.
            if (String.IsNullOrEmpty(date))
                return date;
            try
            {
                var tempDate = parseDateTime(date);
                return tempDate.ToString("dd.MM.yyyy");
            }
            catch
            {
                return Resource.commConvertDateError;
            }
        }

        /// <see cref="ConvertDate(String date)"/>
        /// <param name="dateTimeValue">Дата в формате DateTime</param>
        public static String ConvertDate(string date, out DateTime dateTimeValue)
        {
            // The out value stays DateTime.MinValue for empty input or when parsing throws.
            dateTimeValue = DateTime.MinValue;
            if (String.IsNullOrEmpty(date))
                return date;
            try
            {
                dateTimeValue = parseDateTime(date);
                return dateTimeValue.ToString("dd.MM.yyyy");
            }
            catch
            {
                return Resource.commConvertDateError;
            }
        }

        /// <summary>
        /// Функция долдна парсить строку даты в две поддерживаемые версии:
        /// - yyyy-MM-dd
        /// - yyyyMMdd
        /// </summary>
        private static DateTime parseDateTime(string date)
        {
            // A field that fails to parse, or a length other than 8 or 10, leaves zeros, and new
            // DateTime then throws ArgumentOutOfRangeException. The callers turn that into the
            // error text. In the 10-character form, the characters at positions 4 and 7 may be
            // anything.
            int year = 0;
            int month = 0;
            int day = 0;
            if (date.Length == 10)
            {
                int.TryParse(date.Substring(8, 2), out day);
                int.TryParse(date.Substring(5, 2), out month);
                int.TryParse(date.Substring(0, 4), out year);
            }
            else if (date.Length == 8)
            {
                int.TryParse(date.Substring(date.Length - 2), out day);
                int.TryParse(date.Substring(4, 2), out month);
                int.TryParse(date.Substring(0, 4), out year);
            }
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Функция форматирования строки. Предназначено для вывода сумм
        /// </summary>
        public static String StrToSum(string summa, string razdelit)
        {
            // With razdelit ",", "1 234" becomes "1234" and then "12,34", while "5" is padded to
            // "005" and gives "0,05". Input with no digits returns null.
            string str_summa = SumToStr(summa);
            if (String.IsNullOrEmpty(str_summa))
                return null;
            if (str_summa.Length < 3)
                str_summa = str_summa.PadLeft(3, '0');
            str_summa = str_summa.Insert((str_summa.Length - 2), razdelit);
            return str_summa;
        }
        /// <summary>
        /// Функция-удаление всех символов кроме цифр
        /// </summary>
        public static string DelNoDigit(string strData)
        {
            if (string.IsNullOrEmpty(strData))
                return null;

            string str_data = strData;

            // After Remove, the index steps back so the character that moved into position i is
            // checked too. char.IsDigit also accepts non-ASCII decimal digits.
            for (int i = 0; i < str_data.Length; i++)
            {
                if (!Char.IsDigit(str_data[i]))
                    str_data = str_data.Remove(i--, 1);
            }

            return str_data;
        }
        /// <summary>
        /// Функция-преобразователь в строку суммы
        /// </summary>
        public static string SumToStr(string strSum)
        {
            if (string.IsNullOrEmpty(strSum))
                return null;

            string str_summa = DelNoDigit(strSum);
            if (str_summa.Length > 0)
            {
                // Leading zeros are stripped, but an all-zero value such as "000" is kept as "0".
                // Input without digits comes back as an empty string.
                str_summa = str_summa.TrimStart('0');
                if (str_summa.Length == 0)
                    str_summa = "0";
            }

            return str_summa;
        }
        /// <summary>
        /// Функция-конвертер целого числа в другую систему счисления BASE
        /// </summary>
        /// <param name="x">преобразуемое целое число</param>
        /// <param name="radix">между 2 и 36, обозначает систему счисления, в которую преобразуем число</param>
        /// <param name="minwidth">минимальное количество цифр в результате (если нужно - слева добавляются лидирующие нули)</param>
        /// <returns>возвращается строка, обозначающая  число x в системе с основанием radix</returns>
        public static string ConvertToAnyBase(int x, int radix, int minwidth)
        {
            if (radix < 2 || radix > 36)
            {
                throw new ArgumentException(Resource.commInvalidRedixException);
            }
            if (minwidth < 1)
            {
                minwidth = 1;
            }
            string conversion = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string intermediate = "";
            int n = 0;
            // Digits are produced least significant first and prepended. The loop runs while x is
            // non-zero or minwidth is still positive, so padding zeros come from extra passes with
            // x at 0. For example, 255 in base 16 with minwidth 4 gives F, F, 0, 0, which reads
            // "00FF".
            do
            {
                n = x % radix;
                x /= radix;
                intermediate = conversion.Substring(n, 1) + intermediate;
                if ((x < 0))
                {
                    break;
                }
                --minwidth;
            } while (!(x == 0 && minwidth <= 0));
            return intermediate;
        }

        /// <summary>
        /// Из массива байт сделать шестнадцатиричную строку
        /// </summary>
        public static String BytesToHexString(byte[] bytes)
        {
            // Writes two lowercase hex digits per byte, so {0x0A, 0xFF} gives "0aff".
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bytes.Length * 2 + 1);
            foreach (byte b in bytes)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
