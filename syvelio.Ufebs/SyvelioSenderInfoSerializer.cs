/*
 * Serializes a SyvelioSenderInfo with UIS and an optional SWIFTBIC as attributes and six lists of
 * type codes as child elements. Each code in a list becomes its own empty element, named after the
 * list, that carries the code in one attribute. readElement reverses this by adding that
 * attribute's value to the matching list. Write and read must use the same element and attribute
 * name pairs for codes to survive a round trip.
 */
using System.Xml;
using obveza.Ufebs;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    public class SyvelioSenderInfoSerializer : TUfebsComponentSerializer<SyvelioSenderInfo>
    {
        public SyvelioSenderInfoSerializer(SyvelioSenderInfo ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);
            if(UfebsComponent.SWIFTBIC!=null)
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // The namespace URI is looked up once and reused for every child element.
            var ns = BaseEDSerializer.NSManager.LookupNamespace(EsidNameSpaceAbbrev);

            // Example: a SWIFTTypeList holding "A" and "B" writes two SWIFTTypeList elements, with
            // SWIFTTypeNo="A" and then SWIFTTypeNo="B", in list order; all SWIFT codes come before
            // any TSLC codes.
            foreach (var sType in UfebsComponent.SWIFTTypeList)
            {
                writer.WriteStartElement(EsidNameSpaceAbbrev, "SWIFTTypeList", ns);
                writer.WriteAttributeString("SWIFTTypeNo", sType);
                writer.WriteEndElement();
            }

            foreach (var sType in UfebsComponent.TSLCTypeList)
            {
                writer.WriteStartElement(EsidNameSpaceAbbrev, "TSLCTypeList", ns);
                writer.WriteAttributeString("TSLCTypeNo", sType);
                writer.WriteEndElement();
            }

            foreach (var sType in UfebsComponent.ISOTypeList)
            {
                writer.WriteStartElement(EsidNameSpaceAbbrev, "ISOTypeList", ns);
                writer.WriteAttributeString("ISOTypeNo", sType);
                writer.WriteEndElement();
            }

            foreach (var sType in UfebsComponent.ISOTSTypeList)
            {
                writer.WriteStartElement(EsidNameSpaceAbbrev, "ISOTSTypeList", ns);
                // ISOTSTypeList and ISOCTCCRTypeList reuse the ISOTypeNo attribute name, so only
                // the element name tells which list a code belongs to, and readElement relies on
                // the same pairing.
                writer.WriteAttributeString("ISOTypeNo", sType);
                writer.WriteEndElement();
            }

            foreach (var sType in UfebsComponent.ISOCTCCRTypeList)
            {
                writer.WriteStartElement(EsidNameSpaceAbbrev, "ISOCTCCRTypeList", ns);
                writer.WriteAttributeString("ISOTypeNo", sType);
                writer.WriteEndElement();
            }

            foreach (var sType in UfebsComponent.SWIFTMXTypeList)
            {
                writer.WriteStartElement(EsidNameSpaceAbbrev, "SWIFTMXTypeList", ns);
                writer.WriteAttributeString("SWIFTMXTypeNo", sType);
                writer.WriteEndElement();
            }
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, EsidNameSpaceAbbrev))
                throw new ESerializerException(UfebsComponent.TagName);
            // The namespace is checked before any property is set, so a rejected element leaves
            // UIS and SWIFTBIC unchanged.
            UfebsComponent.UIS = reader.GetAttribute("UIS");
            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        protected override void clearElements()
        {
            // All six lists are emptied here, because readElement only ever appends to them.
            UfebsComponent.SWIFTTypeList.Clear();
            UfebsComponent.TSLCTypeList.Clear();
            UfebsComponent.ISOTypeList.Clear();
            UfebsComponent.ISOTSTypeList.Clear();
            UfebsComponent.ISOCTCCRTypeList.Clear();
            UfebsComponent.SWIFTMXTypeList.Clear();
        }

        protected override void readElement(XmlReader reader)
        {
            var ns = BaseEDSerializer.NSManager.LookupNamespace(EsidNameSpaceAbbrev);
            // Children outside the Esid namespace are ignored rather than rejected.
            if (reader.NamespaceURI != ns)
                return;
            switch (reader.LocalName)
            {
                case "SWIFTTypeList":
                    // Only the attribute is read; if it is missing, GetAttribute returns null and
                    // a null entry is added to the list.
                    UfebsComponent.SWIFTTypeList.Add(reader.GetAttribute("SWIFTTypeNo"));
                    break;
                case "TSLCTypeList":
                    UfebsComponent.TSLCTypeList.Add(reader.GetAttribute("TSLCTypeNo"));
                    break;
                case "ISOTypeList":
                    UfebsComponent.ISOTypeList.Add(reader.GetAttribute("ISOTypeNo"));
                    break;
                case "ISOTSTypeList":
                    UfebsComponent.ISOTSTypeList.Add(reader.GetAttribute("ISOTypeNo"));
                    break;
                case "ISOCTCCRTypeList":
                    UfebsComponent.ISOCTCCRTypeList.Add(reader.GetAttribute("ISOTypeNo"));
                    break;
                case "SWIFTMXTypeList":
                    UfebsComponent.SWIFTMXTypeList.Add(reader.GetAttribute("SWIFTMXTypeNo"));
                    break;
            }
        }
    }
}
