using System;

namespace obveza.Tools.Extensions
{
    /// <summary>
    /// Методы расширения для строк.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Преобразовать в перечислимый тип.
        /// </summary>
        /// <typeparam name="TEnum">Перечислимый тип.</typeparam>
        /// <param name="source">Исходная строка.</param>
        /// <param name="defaultValue">Значение по умолчанию.</param>
        /// <returns>Результат преобразования.</returns>
        public static TEnum ParseOrDefault<TEnum>(this string source, TEnum defaultValue)
            where TEnum : struct
        {
            // TryParse accepts numeric strings and comma-separated flag names that can produce
            // values with no matching member; IsDefined rejects them so only named members are
            // returned. Null or unparsable input gives defaultValue.
            if (Enum.TryParse<TEnum>(source, out var result) == false
                || Enum.IsDefined(typeof(TEnum), result) == false)
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Преобразование '1' в true, иначе - false.
        /// </summary>
        /// <param name="source">Исходная строка.</param>
        /// <returns> Результат преобразования.</returns>
        public static bool ToTrueForOne(this string source)
        {
            // Only the exact string "1" counts; " 1", "01" and "true" give false.
            return "1".Equals(source);
        }

        /// <summary>
        /// Преобразование '1' или null в true, иначе false.
        /// </summary>
        /// <param name="source">Исходная строка.</param>
        /// <returns>Результат преобразования.</returns>
        public static bool ToTrueForOneOrNull(this string source)
        {
            // A missing value (null) is treated as enabled, but an empty string is not.
            return source == null || "1".Equals(source);
        }
    }
}
