/*
 * Defines the entry type held in ED510's FreeServicesCodeList list, with a serializer that maps
 * its seven string properties to attributes and writes no child elements. Three attributes are
 * always written, two are omitted when null and two when null or empty. Reading checks the ed
 * namespace and then copies all seven, leaving absent ones null.
 */
using System;
using obveza.Ufebs;
using System.Xml;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    /// <summary>
    /// nameof ties the tag to the class name, and ED510.readElement matches the same text.
    /// </summary>
    [Tag(nameof(FreeServicesCodeList))]
    public class FreeServicesCodeList : AUfebsComponent
    {
        public string ServicesCode { get; set; }

        public string ReceiverSWIFTBIC { get; set; }

        public string ServicesDate { get; set; }

        public string ServicesQuantity { get; set; }

        public string ServicesRate { get; set; }

        public string ARMNo { get; set; }

        public string UIS { get; set; }
        public FreeServicesCodeList() : base(nameof(FreeServicesCodeList))
        {

        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new FreeServicesCodeListSerializer(this);
        }
    }


    public class FreeServicesCodeListSerializer : TUfebsComponentSerializer<FreeServicesCodeList>
    {
        public FreeServicesCodeListSerializer(FreeServicesCodeList ufebs_component)
            : base(ufebs_component)
        {

        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("ServicesCode", UfebsComponent.ServicesCode);

            // ReceiverSWIFTBIC is dropped only when null, so an empty string is written as an
            // empty attribute and reads back as an empty string.
            if (UfebsComponent.ReceiverSWIFTBIC != null)
                writer.WriteAttributeString("ReceiverSWIFTBIC", UfebsComponent.ReceiverSWIFTBIC);

            writer.WriteAttributeString("ServicesDate", UfebsComponent.ServicesDate);

            writer.WriteAttributeString("ServicesQuantity", UfebsComponent.ServicesQuantity);

            // ServicesRate is optional here, whereas PayServicesCodeListSerializer always writes
            // it.
            if (UfebsComponent.ServicesRate != null)
                writer.WriteAttributeString("ServicesRate", UfebsComponent.ServicesRate);

            // ARMNo and UIS are also dropped when empty: ARMNo = "" writes nothing, and a later
            // read sets ARMNo to null, so empty and null are not told apart after a round trip.
            if (!String.IsNullOrEmpty(UfebsComponent.ARMNo))
                writer.WriteAttributeString("ARMNo", UfebsComponent.ARMNo);

            if (!String.IsNullOrEmpty(UfebsComponent.UIS))
                writer.WriteAttributeString("UIS", UfebsComponent.UIS);
        }

        protected override void writeElements(XmlWriter writer)
        {

        }


        protected override void readAttributes(XmlReader reader)
        {
            // The namespace check throws with the tag name before any property changes.
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.ServicesCode = reader.GetAttribute("ServicesCode");

            UfebsComponent.ReceiverSWIFTBIC = reader.GetAttribute("ReceiverSWIFTBIC");

            UfebsComponent.ServicesDate = reader.GetAttribute("ServicesDate");

            UfebsComponent.ServicesQuantity = reader.GetAttribute("ServicesQuantity");

            UfebsComponent.ServicesRate = reader.GetAttribute("ServicesRate");

            UfebsComponent.ARMNo = reader.GetAttribute("ARMNo");

            UfebsComponent.UIS = reader.GetAttribute("UIS");
        }

        protected override void readElement(XmlReader reader)
        {

        }
    }
}
