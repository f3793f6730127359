namespace obveza.Tools
{
    /// <summary>
    /// Класс содержит методы валидации значений
    /// </summary>
    public static class ValueInq
    {
        /// <summary>
        /// Валидация даты
        /// </summary>
        public static bool IsDate(this string str)
        {
            // Checks only the yyyy-MM-dd shape with digits in place; values like "2008-13-45"
            // still pass.
            if (str == null || str.Length != 10
                || str[4] != '-' || str[7] != '-')
                return false;
            // Every position except the two dashes must be a digit.
            for (int i = 0; i < str.Length; i++)
                switch (i)
                {
                    case 4:
                        continue;
                    case 7:
                        continue;
                    default:
                        if (!char.IsDigit(str[i]))
                            return false;
                        continue;
                }
            return true;
        }
        /// <summary>
        /// Проверка строки на присутствие только символов цифр
        /// </summary>
        /// <param name="str">Проверяемое значение</param>
        public static bool IsDigits(this string str)
        {
            // An empty string returns true, since the loop never runs.
            if (str == null)
                return false;
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsDigit(str[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Проверка строки на присутствие только символов букв
        /// </summary>
        /// <param name="str">Проверяемое значение</param>
        /// <returns></returns>
        public static bool IsLetters(string str)
        {
            if (str == null)
                return false;
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsLetter(str[i]))
                    return false;
            }
            return true;
        }
    }
}
