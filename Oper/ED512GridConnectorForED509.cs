/*
 * Shows ED509 senders in a grid. The base connector, given an ED509 element maker, keeps a
 * selected and an unselected set, and this class fills both. refreshUnselected rebuilds the
 * unselected set from the SwiftBic reference data and skips any key that is already selected.
 * selectElements marks the given senders as selected and carries over their ISO type lists.
 */
using syvelio.Ufebs;
using beltatra.Common.Tools;
using System;
using System.Collections.Generic;

namespace beltatra.Oper
{
    /// <summary>
    /// Обработчик таблицы ED512
    /// </summary>
    internal class ED512GridConnectorForED509 : AED512GridConnector
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data_grid_component">Таблица для отоброжения списка</param>
        public ED512GridConnectorForED509(System.Windows.Forms.DataGridView data_grid_component):
            base(data_grid_component, new ED512GridConnectorElementForED509Maker())
        {}

        /// <summary>
        /// Получить список ISO типов для выбранного UIS
        /// </summary>
        /// <param name="row_index">Индекс выбранной строки</param>
        /// <returns>Список ISO типов через разделитель ';'</returns>
        public String getTypes(int row_index) 
        {
            // When everything is selected, no row's own list matters, so the shared "any types"
            // text is returned.
            if (AllSelected)
            {
                return Properties.Resources.operAnyTypes;
            }
            else
            {
                // This relies on the maker having produced ED509 elements, since an element of any
                // other kind would give null here.
                var a = getSelectedElement(row_index) as ED512GridConnectorElementForED509;
                return a.getISOTypes();
            }            
        }

        /// <summary>
        /// Добавить выбранные элементы
        /// </summary>
        /// <param name="sender_list">Список для добавления</param>
        public void selectElements(List<SenderIsoTsUis> sender_list) 
        {
            foreach (var item in sender_list)
            {
                String code = ED512GridConnectorElementForED509.makeKey(item.UIS, item.SWIFTBIC);
                AED512GridConnectorElement e = getElementOrCreate(code);
                ED512GridConnectorElementForED509 a = e as ED512GridConnectorElementForED509;
                // The sender's own types replace the element's whole list, including the default
                // "any" entry.
                a.ISOTypeList = item.ISOTSTypeList;
                // ToString rebuilds the same key as code from the element's UIS and SWIFT BIC, so
                // selection uses that key.
                base.selectUIS(a.ToString());
            }
        }

        /// <summary>
        /// Обновить не выбранный список участников
        /// </summary>
        protected override void refreshUnselected()
        {
            SwiftBic sw = SwiftBic.Instance;

            // The reference data is brought up to date before it is read below.
            sw.checkActual();

            UnselectedUICIndex.Clear();
            UnselectedUICCollection.Clear();

            // Each SWIFT BIC entry gets one row keyed by its BIC; UIS entries that have no BIC get
            // rows in the next loop.
            foreach (var item in sw.itemsSWIFT)
            {
                addUnselectedItem(item.Key, item.Value);                
            }

            foreach (var item in sw.itemsUIS)
            {
                if (item.Value.HasNoSwiftBics)
                {
                    addUnselectedItem(null, item.Value);
                }
            }
        }

        private void addUnselectedItem(String swift_bic, ItemInfo574 i574)
        {
            // The key is the UIS alone when the BIC is null or empty, otherwise "UIS - BIC": UIS
            // 12345 with BIC AAAABBCC gives "12345 - AAAABBCC".
            if (!SelectedUICIndex.ContainsKey(ED512GridConnectorElementForED509.makeKey(i574.UIS, swift_bic)))
            {
                // The cast reaches the two-argument overload, which the base maker does not
                // declare. The new element's ToString equals the key checked above.
                AED512GridConnectorElement e = (ElementMaker as ED512GridConnectorElementForED509Maker).makeElement(swift_bic, i574);
                UnselectedUICIndex.Add(e.ToString(), e);
                UnselectedUICCollection.Add(e);
            }
        }
    }
}
