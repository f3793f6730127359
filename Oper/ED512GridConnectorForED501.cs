/*
 * Adapts the shared ED512 grid connector to ED501, where a grid element holds nothing but a UIS
 * string. The connector gives its base class a maker. The maker's overloads build elements that
 * are empty, built from a UIS string, copied from an ItemInfo574 record, or from makeAnyElement,
 * which starts empty and then takes a fixed UIS.
 */
using System.Windows.Forms;

namespace beltatra.Oper
{
    using Common.Tools;
    using Cfg;
    using obveza.Ufebs;

#region Main class

    #region Base classes

    // ------------------------------------------------
    // Connector for ED501
    // ------------------------------------------------
    class ED512GridConnectorForED501: AED512GridConnector
    {
        public ED512GridConnectorForED501(DataGridView data_grid_component)
            : base(data_grid_component, new ED512GridConnectorElementForED501Maker())
        {
        }
    }

    class ED512GridConnectorElementForED501Maker: AED512GridConnectorElementMaker
    {
        public override AED512GridConnectorElement makeElement()
        {
            return new ED512GridConnectorElementForED501();
        }

        public override AED512GridConnectorElement makeElement(string uis)
        {
            return new ED512GridConnectorElementForED501(uis);
        }

        public override AED512GridConnectorElement makeElement(ItemInfo574 data)
        {
            return new ED512GridConnectorElementForED501(data);
        }

        public override AED512GridConnectorElement makeAnyElement()
        {
            // The element starts empty, and makeAny then sets its UIS to the fixed value
            // "9999999999".
            ED512GridConnectorElementForED501 result = new ED512GridConnectorElementForED501();
            result.makeAny();

            return result;
        }
    }

    // ------------------------------------------------
    // Element for ED501
    // ------------------------------------------------
    class ED512GridConnectorElementForED501 : AED512GridConnectorElement
    {
        public override string UIS {get; protected set; }

        public ED512GridConnectorElementForED501()
        {
        }

        public ED512GridConnectorElementForED501(string uis)
        {
            this.UIS = uis;
        }

        public ED512GridConnectorElementForED501(ItemInfo574 data)
        {
            this.UIS = data.UIS;
        }

        public override void makeAny()
        {
            UIS = "9999999999";
        }

        public override void readFrom(ItemInfo574 data)
        {
            // Only the UIS is copied from the record.
            this.UIS = data.UIS;
        }

        public override string ToString()
        {
            // The UIS alone is the element's text, so two elements with the same UIS print alike.
            return this.UIS;
        }
    }
#endregion
#endregion 
}
