/*
 * Adapts the ED512 grid connector to ED513, with elements keyed by a UIS plus optional SWIFTBIC
 * through ED512GridConnectorElementForED513.makeKey. selectElements marks senders as selected
 * together with their ISOCTCCRTypeList. refreshUnselected rebuilds the unselected set from the
 * SwiftBic singleton, leaving out keys that are already selected. The maker's string overload
 * parses a row's text back into UIS and SWIFTBIC.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace beltatra.Oper
{
    using Common.Tools;
    using obveza.Ufebs;
    using syvelio.Ufebs;
    using Oper.Properties;

#region Main class

    #region Base classes

    // ------------------------------------------------
    //  Connector for ED513
    // ------------------------------------------------
    class ED512GridConnectorForED513: AED512GridConnector
    {
        public ED512GridConnectorForED513(DataGridView data_grid_component)
            : base(data_grid_component, new ED512GridConnectorElementForED513Maker())
        {
        }
	
        /// <summary>
        /// ISO requested types for selected UIS (Depends on Wide Criterion)
        /// </summary>
        public string getTypes(int row_index)
        {
            return AllSelected
                       ? Resources.operAnyTypes
                       : (getSelectedElement(row_index) as ED512GridConnectorElementForED513).getISOTypes();
        }

        public void selectElements(List<SenderIsoCtccrUis> sender_list)
        {
            foreach (SenderIsoCtccrUis s in sender_list)
            {
                // Each sender is looked up by its makeKey key, and its ISOCTCCRTypeList is stored
                // as the element's ISOTypeList before the element is selected by its ToString.
                ED512GridConnectorElementForED513 e =
                    getElementOrCreate(ED512GridConnectorElementForED513.makeKey(s.UIS, s.SWIFTBIC))
                        as ED512GridConnectorElementForED513;
                e.ISOTypeList = s.ISOCTCCRTypeList;
                selectUIS(e.ToString());
            }
        }

        protected override void refreshUnselected()
        {
            // убираем выбранные нами
            SwiftBic sb = SwiftBic.Instance;
            // SwiftBic's data is brought up to date first, and the index and collection are
            // cleared together so both are rebuilt from the same data.
            sb.checkActual();
            UnselectedUICIndex.Clear();
            UnselectedUICCollection.Clear();

            // добавляем UIS по SWIFT-BIC'ам
            foreach (KeyValuePair<string, ItemInfo574> pair in sb.itemsSWIFT)
            {
                // Each SWIFTBIC key in itemsSWIFT becomes the element's SWIFTBIC.
                addUnselectedItem(pair.Key, pair.Value);
            }

            // добавляем UIS без SWIFT-BIC'а
            foreach (KeyValuePair<string, ItemInfo574> pair in sb.itemsUIS)
            {
                // Only UIS entries flagged HasNoSwiftBics are added here, with a null SWIFTBIC.
                if (!pair.Value.HasNoSwiftBics)
                    continue;

                addUnselectedItem(null, pair.Value);
            }
        }

        private void addUnselectedItem(string swift_bic, ItemInfo574 i574)
        {
            // A pair whose makeKey key is already selected is not offered again as unselected.
            if (SelectedUICIndex.ContainsKey(ED512GridConnectorElementForED513.makeKey(i574.UIS, swift_bic)))
                return;

            AED512GridConnectorElement elem = (ElementMaker as ED512GridConnectorElementForED513Maker).makeElement(swift_bic, i574);
            UnselectedUICIndex.Add(elem.ToString (), elem);
            UnselectedUICCollection.Add(elem);
        }
    }

    class ED512GridConnectorElementForED513Maker: AED512GridConnectorElementMaker
    {
        public override AED512GridConnectorElement makeElement()
        {
            return new ED512GridConnectorElementForED513();
        }

        public override AED512GridConnectorElement makeElement(string uis)
        {
            // Формируем ED512GridConnectorElementForED513 из строки типа "999999999 - 040020900 (1, 2, 3, 4, 5)"
            string[] strUis = uis.Split(new[] {'-', ' ', ';', '(', ')'}, StringSplitOptions.RemoveEmptyEntries);

            if (strUis.Length < 2)
                return new ED512GridConnectorElementForED513(strUis[0], null);

            return new ED512GridConnectorElementForED513(strUis[0], strUis[1]); 
        }

        public override AED512GridConnectorElement makeElement(ItemInfo574 data)
        {
            // Elements for this connector are built only by the overload that takes a SWIFTBIC.
            throw new NotSupportedException();
        }

        public AED512GridConnectorElement makeElement(string swift_bic, ItemInfo574 data)
        {
            return new ED512GridConnectorElementForED513(data, swift_bic);
        }

        public override AED512GridConnectorElement makeAnyElement()
        {
            ED512GridConnectorElementForED513 result = new ED512GridConnectorElementForED513();
            result.makeAny();

            return result;
        }
    }
#endregion
#endregion
}
