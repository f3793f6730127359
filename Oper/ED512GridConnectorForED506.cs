/*
 * Adapts the ED512 grid connector to ED506, where an element has a UIS, an optional SWIFTBIC and a
 * list of requested ISO types. makeKey joins them as "UIS - SWIFTBIC", or gives the bare UIS when
 * there is no SWIFTBIC. ToString and both the selected and unselected indexes use that key.
 * refreshUnselected rebuilds the unselected set from the SwiftBic singleton, and the maker's
 * string overload parses a row's text back into UIS and SWIFTBIC.
 */
using System;
using System.Collections.Generic;
using System.Text;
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
    //  Connector for ED506
    // ------------------------------------------------
    class ED512GridConnectorForED506: AED512GridConnector
    {
        public ED512GridConnectorForED506(DataGridView data_grid_component)
            : base(data_grid_component, new ED512GridConnectorElementForED506Maker())
        {
        }

        /// <summary>
        /// ISO requested types for selected UIS (Depends on Wide Criterion)
        /// </summary>
        public string getTypes(int row_index)
        {
            return AllSelected
                       ? Resources.operAnyTypes
                       : (getSelectedElement(row_index) as ED512GridConnectorElementForED506).getISOTypes();
        }

        public void selectElements(List<SenderIsoUis> sender_list)
        {
            foreach (SenderIsoUis s in sender_list)
            {
                // The lookup key is built with makeKey, so it matches the keys refreshUnselected
                // gives the same UIS and SWIFTBIC pair. The element is then selected by ToString,
                // which returns that same key.
                ED512GridConnectorElementForED506 e =
                    getElementOrCreate(ED512GridConnectorElementForED506.makeKey(s.UIS, s.SWIFTBIC)) 
                        as ED512GridConnectorElementForED506;
                e.ISOTypeList = s.ISOTypeList;
                selectUIS(e.ToString());
            }
        }

        protected override void refreshUnselected()
        {
            // убираем выбранные нами
            SwiftBic sb = SwiftBic.Instance;
            // SwiftBic's data is brought up to date before it is read. The index and the
            // collection are cleared together so they stay in step.
            sb.checkActual();
            UnselectedUICIndex.Clear();
            UnselectedUICCollection.Clear();

            // добавляем UIS по SWIFT-BIC'ам
            foreach (KeyValuePair<string, ItemInfo574> pair in sb.itemsSWIFT)
            {
                // The key of each itemsSWIFT entry is used as the element's SWIFTBIC.
                addUnselectedItem(pair.Key, pair.Value);
            }

            // добавляем UIS без SWIFT-BIC'а
            foreach (KeyValuePair<string, ItemInfo574> pair in sb.itemsUIS)
            {
                // UIS entries that have SWIFTBICs are skipped here; only those flagged
                // HasNoSwiftBics get an element with a null SWIFTBIC.
                if (!pair.Value.HasNoSwiftBics)
                    continue;

                addUnselectedItem(null, pair.Value);
            }
        }

        private void addUnselectedItem(string swift_bic, ItemInfo574 i574)
        {
            // Pairs that are already selected are left out. Any other element is indexed by its
            // ToString, which equals this same makeKey value.
            if (SelectedUICIndex.ContainsKey(ED512GridConnectorElementForED506.makeKey(i574.UIS, swift_bic)))
                return;

            AED512GridConnectorElement elem = (ElementMaker as ED512GridConnectorElementForED506Maker).makeElement(swift_bic, i574);
            this.UnselectedUICIndex.Add(elem.ToString(), elem);
            this.UnselectedUICCollection.Add(elem);
        }
    }

    class ED512GridConnectorElementForED506Maker: AED512GridConnectorElementMaker
    {
        public override AED512GridConnectorElement makeElement()
        {
            return new ED512GridConnectorElementForED506();
        }

        /// <summary>
        /// The split drops dashes, spaces, semicolons and brackets. The comment's example yields
        /// "999999999", then "040020900", then the bracketed items, so the first token becomes the
        /// UIS and the second the SWIFTBIC. A bare UIS leaves one token, and the SWIFTBIC is then
        /// null.
        /// </summary>
        public override AED512GridConnectorElement makeElement(string uis)
        {
            // Формируем ED512GridConnectorElementForED506 из строки типа "999999999 - 040020900 (1, 2, 3, 4, 5)"
            string[] strUis = uis.Split(new[] {'-', ' ', ';', '(', ')'}, StringSplitOptions.RemoveEmptyEntries);

            if (strUis.Length < 2)
                return new ED512GridConnectorElementForED506(strUis[0], null);
                
            return new ED512GridConnectorElementForED506(strUis[0], strUis[1]);
        }

        public override AED512GridConnectorElement makeElement(ItemInfo574 data)
        {
            // Elements for this connector need a SWIFTBIC passed in, so they are built through the
            // two-argument overload below instead.
            throw new NotSupportedException();
        }

        public AED512GridConnectorElement makeElement(string swift_bic, ItemInfo574 data)
        {
            return new ED512GridConnectorElementForED506(data, swift_bic);
        }

        public override AED512GridConnectorElement makeAnyElement()
        {
            ED512GridConnectorElementForED506 result = new ED512GridConnectorElementForED506();
            result.makeAny();

            return result;
        }
    }

    // ------------------------------------------------
    //  ED512GridConnectorForED506 Element
    // ------------------------------------------------
    class ED512GridConnectorElementForED506 : AED512GridConnectorElement
    {
        public override string UIS { get; protected set; }

        public string SWIFTBIC { get; protected set; }

        public List<IsoTypeList> ISOTypeList { get; set; } = new List<IsoTypeList>();

        private void makeAllTypesList()
        {
            IsoTypeList types = new IsoTypeList();
            types.ISOTypeNo = "999999999999999";

            ISOTypeList.Add(types);
        }

        public ED512GridConnectorElementForED506()
        {
            makeAllTypesList();
        }

        public ED512GridConnectorElementForED506(string uis, string swift_bic)
        {
            UIS = uis;
            SWIFTBIC = swift_bic;

            makeAllTypesList();
        }

        public ED512GridConnectorElementForED506(ItemInfo574 data, string swift_bic)
        {
            UIS = data.UIS;
            SWIFTBIC = swift_bic;

            makeAllTypesList();
        }

        public override void makeAny()
        {
            UIS = "9999999999";
            SWIFTBIC = null;
            ISOTypeList.Clear();

            // As in the other constructors, the list ends with just the marker entry that
            // getISOTypes prints as the any-types text.
            makeAllTypesList();
        }

        public override void readFrom(ItemInfo574 data)
        {
            UIS = data.UIS;
            // Unlike the constructors, this overload takes the SWIFTBIC from the record itself.
            SWIFTBIC = data.SWIFTBIC;
        }

        /// <summary>
        /// Форматируем список типов ISO для вывода на экран
        /// </summary>
        public string getISOTypes()
        {
            // Formats the list the same way as the ED504 element: each number followed by "; ",
            // with the marker shown as the any-types resource text.
            StringBuilder sb = new StringBuilder();

            foreach (IsoTypeList itypes in ISOTypeList)
            {
                if (itypes.ISOTypeNo == "999999999999999")
                {
                    sb.Append(Resources.operAnyTypes);
                } else
                {
                    sb.Append(itypes.ISOTypeNo + "; ");
                }
            }

            return sb.ToString();
        }

        public override string ToString()
        {
            return makeKey(UIS, SWIFTBIC);
        }

        /// <summary>
        /// A null or empty SWIFTBIC gives the UIS alone, so ("123", null) gives "123" and ("123",
        /// "ABC") gives "123 - ABC".
        /// </summary>
        public static string makeKey(string uis, string swift_bic)
        {
            if (string.IsNullOrEmpty(swift_bic))
                return uis;

            return uis + " - " + swift_bic;
        }
    }
#endregion
#endregion
}
