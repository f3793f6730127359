using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace obveza.Tools.Extensions
{
    /// <summary>
    /// Методы расширения для коллекций.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Разделитель списка элементов в строке.
        /// </summary>
        private const char ITEM_LIST_DELIMITER = '|';

        /// <summary>
        /// Глубокое копирование элементов списка.
        /// </summary>
        /// <typeparam name="T">Тип элемента списка.</typeparam>
        /// <param name="source">Исходный список.</param>
        /// <param name="copyMethod">Делегат для метода копирования элемента.</param>
        /// <returns>Глубокая копия исходного списка.</returns>
        public static List<T> DeepClone<T>(this List<T> source,
            System.Func<T, T> copyMethod)
        {
            // The copy delegate decides how deep each item is copied; an identity delegate
            // produces a new list holding the same references.
            return source.Select(item => copyMethod.Invoke(item)).ToList();
        }

        /// <summary>
        /// Преобразовать список в строку.
        /// </summary>
        /// <typeparam name="T">Тип элемента списка.</typeparam>
        /// <param name="source">Список.</param>
        /// <returns>Строковое представление списка.</returns>
        public static string ListToString<T>(this List<T> source)
        {
            StringBuilder resultString = new StringBuilder();
            // Every item, including the last, is followed by '|', so [1, 2] becomes "1|2|" and an
            // empty list becomes "".
            source.ForEach(c => resultString.Append(string.Format("{0}{1}", c, ITEM_LIST_DELIMITER)));
            return resultString.ToString();
        }

        /// <summary>
        /// Получить список элеменотов T из строки.
        /// </summary>
        /// <typeparam name="T">Тип элеменотов списка.</typeparam>
        /// <param name="source">Строковое представление списка.</param>
        /// <returns>Список.</returns>
        public static List<T> GetList<T>(this string source, System.Func<string, T> restoreMethod)
        {
            List<T> resultList = new List<T>();

            if (string.IsNullOrEmpty(source))
            {
                return resultList;
            }

            // Trimming strips every leading and trailing '|', including the trailing one added by
            // ListToString, so "1|2|" gives ["1", "2"]. Empty items at either end are lost as
            // well, and items that contain '|' are split apart.
            string[] items = source.Trim(ITEM_LIST_DELIMITER).Split(ITEM_LIST_DELIMITER);

            foreach (string item in items)
            {
                // Each piece is passed to restoreMethod as it is, so parse failures come from the
                // delegate.
                resultList.Add(restoreMethod.Invoke(item));
            }

            return resultList;
        }
    }
}
