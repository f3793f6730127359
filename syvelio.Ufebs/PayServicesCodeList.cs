/*
 * Defines the entry type held in ED510's PayServicesCodeList list, with a serializer that maps
 * eight string properties to attributes and writes no child elements. It mirrors
 * FreeServicesCodeList with an extra Sum attribute. Here ServicesRate and Sum are always written,
 * ReceiverSWIFTBIC is skipped only when null, and ARMNo and UIS are skipped when null or empty.
 */
using System;
using System.Linq;
using obveza.Ufebs;
using System.Xml;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    [Tag(nameof(PayServicesCodeList))]
    public class PayServicesCodeList : AUfebsComponent
    {
        public string ServicesCode { get; set; }

        public string ReceiverSWIFTBIC { get; set; }

        public string ServicesDate { get; set; }

        public string ServicesQuantity { get; set; }

        public string ServicesRate { get; set; }

        /// <summary>
        /// Per-entry amount; ED510's TotalSum is kept separately and is not computed from these
        /// values.
        /// </summary>
        public string Sum { get; set; }

        public string ARMNo { get; set; }

        public string UIS { get; set; }

        public PayServicesCodeList() : base(nameof(PayServicesCodeList))
        {

        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new PayServicesCodeListSerializer(this);
        }
    }


    public class PayServicesCodeListSerializer : TUfebsComponentSerializer<PayServicesCodeList>
    {
        public PayServicesCodeListSerializer(PayServicesCodeList ufebs_component)
            : base(ufebs_component)
        {

        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("ServicesCode", UfebsComponent.ServicesCode);

            // A null ReceiverSWIFTBIC omits the attribute, which reads back as null, so the value
            // survives a round trip; an empty string is written as an empty attribute.
            if (UfebsComponent.ReceiverSWIFTBIC != null)
                writer.WriteAttributeString("ReceiverSWIFTBIC", UfebsComponent.ReceiverSWIFTBIC);

            writer.WriteAttributeString("ServicesDate", UfebsComponent.ServicesDate);

            writer.WriteAttributeString("ServicesQuantity", UfebsComponent.ServicesQuantity);

            // ServicesRate and Sum have no null check, unlike ServicesRate in
            // FreeServicesCodeListSerializer.
            writer.WriteAttributeString("ServicesRate", UfebsComponent.ServicesRate);

            writer.WriteAttributeString("Sum", UfebsComponent.Sum);

            // An empty ARMNo or UIS writes nothing, so after saving and reloading it becomes null.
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
            // Throws with the tag name before any attribute is copied when the element is outside
            // the ed namespace.
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.ServicesCode = reader.GetAttribute("ServicesCode");

            UfebsComponent.ReceiverSWIFTBIC = reader.GetAttribute("ReceiverSWIFTBIC");

            UfebsComponent.ServicesDate = reader.GetAttribute("ServicesDate");

            UfebsComponent.ServicesQuantity = reader.GetAttribute("ServicesQuantity");

            UfebsComponent.ServicesRate = reader.GetAttribute("ServicesRate");

            UfebsComponent.Sum = reader.GetAttribute("Sum");

            UfebsComponent.ARMNo = reader.GetAttribute("ARMNo");

            UfebsComponent.UIS = reader.GetAttribute("UIS");


        }

        protected override void readElement(XmlReader reader)
        {

        }
    }
}
