using System.Text;

namespace obveza.Tools.Extensions
{
    /// <summary>
    /// Методы расширения для обработки разрывов строк в строке.
    /// </summary>
    public static class NewLinesControlStringExtensions
    {
        /// <summary>
        /// Новая строка (Windows).
        /// </summary>
        private const char NEWLINE_N = (char)10;

        /// <summary>
        /// Возврат каретки (Windows).
        /// </summary>
        private const char NEWLINE_R = (char)13;

        /// <summary>
        /// Символ-заполнитель разрыва строки (в XML).
        /// </summary>
        private const char NEWLINE_PLACEHOLDER = (char)0x200B;

        /// <summary>
        /// Нулевой символ.
        /// </summary>
        private const char NULL_CHAR = (char)0;

        /// <summary>
        /// Показать скрытые разрыввы строк.
        /// </summary>
        /// <param name="text">Исходный текст.</param>
        /// <returns>Текст с видимыми разрывами строк.</returns>
        public static string ShowNewLines(this string text)
        {
            // prevC starts as the null character so the first placeholder is never seen as
            // following another one.
            char prevC = NULL_CHAR;
            var resultString = new StringBuilder(text.Length);

            for (int c = 0; c < text.Length; c++)
            {
                var currentC = text[c];

                // A run of placeholders becomes one line feed, so "a\r\nb" hidden as "a", two
                // placeholders, "b" comes back as "a\nb", not with two breaks.
                if (currentC == NEWLINE_PLACEHOLDER)
                {
                    // The c == 0 check is redundant because prevC is the null character at index
                    // 0; both only admit the first placeholder of a run.
                    if (c == 0 || prevC != NEWLINE_PLACEHOLDER)
                    {
                        resultString.Append(NEWLINE_N);
                    }
                }
                else
                {
                    resultString.Append(currentC);
                }

                prevC = currentC;
            }

            return resultString.ToString();
        }

        /// <summary>
        /// Скрыть разрываы строк.
        /// </summary>
        /// <param name="text">Исходный текст.</param>
        /// <returns>Текст со скрытыми разрывами строк</returns>
        public static string HideNewLines(this string text)
        {
            // Both CR and LF become the placeholder, so the original line-break style cannot be
            // recovered; ShowNewLines always restores a bare LF.
            return text.Replace(NEWLINE_N, NEWLINE_PLACEHOLDER).Replace(NEWLINE_R, NEWLINE_PLACEHOLDER);
        }
    }
}
