using obveza.Logs;
using beltatra.Common.UI.Properties;
using System;
using System.Collections;
using System.Windows.Forms;

namespace beltatra.Common.UI.FilterTools {
    /// <summary>Класс <b>ListViewItemSorting</b> предназначен для сравнения
    /// строк списка при его сортировке
    /// </summary>
    internal class ListViewItemSorting: IComparer {
        /// <summary>Номер столбца</summary>
        internal int Column;
        /// <summary>Признак прямого порядка сортироаки</summary>
        /// <remarks>Значение <b>true</b> соответствует прямому
        /// порядку сортировки</remarks>
        internal bool Ascending = true;

        /// <summary>Имя колонки</summary>
        internal string ColumnName = string.Empty;

        /// <summary>Метод реализует операцию сравнения строки списка
        /// с другой строкой для сортировки этого списка</summary>
        /// <param name="firstItem">Строка данных, которую сравнивают с другой</param>
        /// <param name="secondItem">Вторая строка данных для сравнения</param>
        /// <returns>При сравнении метод возвращает значение: <c>0</c> - строки
        /// одинакового значения, <c>1</c> - строка данных <c><b>firstItem</b></c>
        /// больше <c><b>secondItem</b></c>, <c>-1</c> - строка данных
        /// <c><b>firstItem</b></c> меньше <c><b>secondItem</b></c></returns>
        public int Compare(object firstItem, object secondItem) {
            try {
                var itemX = firstItem as ListViewItem;
                var itemY = secondItem as ListViewItem;

                int result;
                // Column index is taken from the first row only; a second row with fewer subitems
                // throws and lands in the catch.
                if (this.Column >= 0 && this.Column < itemX.SubItems.Count) {
                    result = compareSubItems( // сравнение столбца
                        subItemX: itemX.SubItems[this.Column],
                        subItemY: itemY.SubItems[this.Column]);
                } else { // нет колонки сортировки
                    result = compareRecIds( // сравнение записей
                        itemIdX: itemX.Tag,
                        itemIdY: itemY.Tag);
                    // Without a sort column, order falls back to record id and is forced
                    // ascending; this also persists for later comparisons.
                    Ascending = true;
                }
                return Ascending ? result : -result;
            } catch (Exception e) {
                ObvezaLog.Print(LogMsgTypes.Error
                    , Resources.stgCntrlNoVirtualListSorting, e.Message);
                return 0;
            }
        }
        private int compareRecIds(object itemIdX, object itemIdY) {
            // A tag that is not a string or not a number sorts as long.MinValue, placing it before
            // every parsed id.
            var xValue = long.TryParse(itemIdX as string, out long value) ? value : long.MinValue;
            var yValue = long.TryParse(itemIdY as string, out value) ? value : long.MinValue;

            return compareInt64(xValue, yValue);
        }
        private int compareSubItems(
            ListViewItem.ListViewSubItem subItemX
            , ListViewItem.ListViewSubItem subItemY) 
        {
            int result;
            // Text comparison only when neither subitem carries a tag; one tagged side switches
            // both to numeric order.
            if (subItemX.Tag == null && subItemY.Tag == null) {
                result = string.Compare( // текст
                    subItemX.Text, subItemY.Text);
            } else { // числа
                // A null tag sorts as long.MinValue; a non-null tag that is not a long throws
                // here.
                var xValue = subItemX.Tag == null ? long.MinValue : (subItemX.Tag as long?).Value;
                var yValue = subItemY.Tag == null ? long.MinValue : (subItemY.Tag as long?).Value;

                result = compareInt64(xValue, yValue);
            }
            return result;
        }
        /// <summary>
        /// Explicit comparison instead of subtraction, since x - y overflows for values near
        /// long.MinValue.
        /// </summary>
        private static int compareInt64(long xValue, long yValue) {
            if (xValue > yValue)
                return +1;
            else if (xValue < yValue)
                return -1;
            return 0;
        }
    }
}
