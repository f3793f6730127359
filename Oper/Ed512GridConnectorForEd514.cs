/*
 * Shows ED514 senders in a grid, using the base connector's selected and unselected sets with the
 * ED514 element maker. It follows the same steps as the ED509 connector. The differences are that
 * each participant holds one SWIFT MX type object instead of a list, and the type text is always
 * the "any types" resource. refreshUnselected rebuilds the unselected rows from the SwiftBic
 * reference data and skips keys that are already selected.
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
    internal class Ed512GridConnectorForEd514 : AED512GridConnector
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data_grid_component">Таблица для отоброжения списка</param>
        public Ed512GridConnectorForEd514(System.Windows.Forms.DataGridView data_grid_component) :
            base(data_grid_component, new ED512GridConnectorElementForED514Maker())
        { }

        /// <summary>
            /// Получить список ISO типов для выбранного UIS
            /// </summary>
            /// <returns>Список ISO типов через разделитель ';'</returns>
        public String getTypes()
        {
            // The same text is returned for every row and selection state, and no element is
            // consulted.
            return Properties.Resources.operAnyTypes;

        }

        /// <summary>
        /// Добавить выбранные элементы
        /// </summary>
        /// <param name="sender_list">Список для добавления</param>
        public void selectElements(List<MxSenderSwiftbic> sender_list)
        {
            foreach (var item in sender_list)
            {
                String code = ED512GridConnectorElementForED514.makeKey(item.UIS, item.SWIFTBIC);
                AED512GridConnectorElement e = getElementOrCreate(code);
                ED512GridConnectorElementForED514 a = e as ED512GridConnectorElementForED514;
                // The sender's own MX type object replaces the default "any" entry.
                a.SwiftMxTypeList = item.SwiftMxTypeList;
                // ToString gives the same UIS or "UIS - BIC" key as code.
                base.selectUIS(a.ToString());
            }
        }

        /// <summary>
        /// Обновить не выбранный список участников
        /// </summary>
        protected override void refreshUnselected()
        {
            SwiftBic sw = SwiftBic.Instance;

            sw.checkActual();

            // Clearing first means each refresh builds the unselected set anew instead of adding
            // to the previous one.
            UnselectedUICIndex.Clear();
            UnselectedUICCollection.Clear();

            foreach (var item in sw.itemsSWIFT)
            {
                addUnselectedItem(item.Key, item.Value);
            }

            foreach (var item in sw.itemsUIS)
            {
                // Participants with a BIC already came in through the SWIFT loop, so only the rest
                // are added here with a null BIC.
                if (item.Value.HasNoSwiftBics)
                {
                    addUnselectedItem(null, item.Value);
                }
            }
        }

        private void addUnselectedItem(String swift_bic, ItemInfo574 i574)
        {
            // Keys equal the elements' ToString values, so a participant that is already selected
            // gets no unselected row.
            if (!SelectedUICIndex.ContainsKey(ED512GridConnectorElementForED514.makeKey(i574.UIS, swift_bic)))
            {
                // The cast is needed because the two-argument overload exists only on the ED514
                // maker.
                AED512GridConnectorElement e = (ElementMaker as ED512GridConnectorElementForED514Maker).makeElement(swift_bic, i574);
                UnselectedUICIndex.Add(e.ToString(), e);
                UnselectedUICCollection.Add(e);
            }
        }
    }
}
