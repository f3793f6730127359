using System.Windows.Forms;

namespace obveza.Tools.Extensions
{
    /// <summary>
    /// Расширения для коллекций подэлементов ListView.
    /// </summary>
    public static class ListViewSubItemCollectionExtensions
    {
        /// <summary>
        /// Неразрывный пробел.
        /// </summary>
        private const char NOBREAK_SPACE_CODE = '\u00A0';

        /// <summary>
        /// Добавление к строке неразрывного пробела, если она заканчивается на букву 'Р'.
        /// Для точного подсчета ширины столбца.
        /// </summary>
        /// <param name="subItemCollection">Расширяемая коллекция подэлементов ListView.</param>
        /// <param name="text">Строка с текстом.</param>
        public static void AddWithRPatch(this ListViewItem.ListViewSubItemCollection subItemCollection, string text)
        {
            // The trimmed text is used only for the check; the text that is added keeps its
            // original spacing.
            string cleanedText = text.Trim();
            
            // A trailing Cyrillic 'Р' gets a non-breaking space appended so column width
            // measurement leaves room for it. Empty or whitespace-only text is added unchanged,
            // and null text throws on Trim.
            if (string.IsNullOrEmpty(cleanedText) == false 
                && cleanedText[cleanedText.Length - 1].Equals('Р'))
            {
                text = $"{text}{NOBREAK_SPACE_CODE}";
            }

            subItemCollection.Add(text);
        }
    }
}
