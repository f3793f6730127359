/*
 * Adapts the ED512 grid connector to ED504, where each element pairs a UIS with a list of
 * requested TSLC types. Every new element starts with one type entry holding the marker number
 * "999999999999999", which getTSLCTypes prints as the operAnyTypes resource text. selectElements
 * replaces that list with each sender's own list. getTypes gives the text for a selected row, or
 * the same resource text for every row when AllSelected is set.
 */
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
    //  Connector for ED504
    // ------------------------------------------------
    class ED512GridConnectorForED504: AED512GridConnector
    {
        public ED512GridConnectorForED504(DataGridView data_grid_component)
            : base(data_grid_component, new ED512GridConnectorElementForED504Maker())
        {
        }

        /// <summary>
        /// TSLC requested types for selected UIS (Depends on Wide Criterion)
        /// </summary>
        public string getTypes(int row_index)
        {
            return AllSelected
                       ? Resources.operAnyTypes
                       : (getSelectedElement(row_index) as ED512GridConnectorElementForED504).getTSLCTypes();
        }

        /// <summary>
        /// For each sender, the element is found or created by UIS, its type list is replaced by
        /// the sender's list, and then that UIS is selected.
        /// </summary>
        public void selectElements(List<SenderTslcUis> sender_list)
        {
            foreach (SenderTslcUis s in sender_list)
            {
                ED512GridConnectorElementForED504 e = getElementOrCreate(s.UIS) as ED512GridConnectorElementForED504;
                e.TSLCTypeList = s.TSLCTypeList;
                selectUIS(s.UIS);
            }
        }
    }

    class ED512GridConnectorElementForED504Maker: AED512GridConnectorElementMaker
    {
        public override AED512GridConnectorElement makeElement()
        {
            return new ED512GridConnectorElementForED504();
        }

        public override AED512GridConnectorElement makeElement(string uis)
        {
            return new ED512GridConnectorElementForED504(uis); 
        }

        public override AED512GridConnectorElement makeElement(ItemInfo574 data)
        {
            return new ED512GridConnectorElementForED504(data);
        }

        public override AED512GridConnectorElement makeAnyElement()
        {
            ED512GridConnectorElementForED504 result = new ED512GridConnectorElementForED504();
            result.makeAny();

            return result;
        }
    }

    // ------------------------------------------------
    //  ED512GridConnectorForED504 Element
    // ------------------------------------------------
    class ED512GridConnectorElementForED504 : AED512GridConnectorElement
    {
        public override string UIS { get; protected set; }

        public List<TslcTypeList> TSLCTypeList { get; set; } = new List<TslcTypeList>();

        /// <summary>
        /// Appends the marker entry. Every constructor calls this, so a new element always starts
        /// with exactly one entry.
        /// </summary>
        private void makeAllTypesList()
        {
            TslcTypeList types = new TslcTypeList();
            types.TSLCTypeNo = "999999999999999";

            TSLCTypeList.Add(types);
        }

        public ED512GridConnectorElementForED504()
        {
            makeAllTypesList();
        }

        public ED512GridConnectorElementForED504(string uis)
        {
            UIS = uis;

            makeAllTypesList();
        }

        public ED512GridConnectorElementForED504(ItemInfo574 data)
        {
            UIS = data.UIS;

            makeAllTypesList();
        }

        public override void makeAny()
        {
            UIS = "9999999999";
            // The list is cleared before the marker is appended, so after makeAny it holds only
            // that one entry.
            TSLCTypeList.Clear();

            makeAllTypesList();
        }

        public override void readFrom(ItemInfo574 data)
        {
            // Only the UIS changes here; the type list keeps whatever it held.
            UIS = data.UIS;
        }

        /// <summary>
        /// Форматируем список типов TSLC для вывода на экран
        /// </summary>
        public string getTSLCTypes()
        {
            // Each entry adds its number plus "; ", and the marker adds the resource text. Entries
            // "1" and "2" give "1; 2; ", and an empty list gives "".
            StringBuilder sb = new StringBuilder();

            foreach (TslcTypeList ftypes in TSLCTypeList)
            {
                if (ftypes.TSLCTypeNo == "999999999999999")
                {
                    sb.Append(Resources.operAnyTypes);
                } else
                {
                    sb.Append(ftypes.TSLCTypeNo + "; ");
                }
            }

            return sb.ToString();
        }

        public override string ToString()
        {
            return this.UIS;
        }
    }
#endregion
#endregion
}
