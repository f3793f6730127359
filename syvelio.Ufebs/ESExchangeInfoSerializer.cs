/*
 * Serializes an ESExchangeInfo held as UfebsComponent. ServicesCode and BeginDate are always
 * written, and EndDate, ESSize and ARMNo only when set. Nested SYVELIOSenderInfo entries are
 * written and read through their own components. Reading throws ESerializerException with the
 * component tag name when the element is outside the Esid namespace.
 */
using System.Xml;
using obveza.Ufebs;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    public class ESExchangeInfoSerializer : TUfebsComponentSerializer<ESExchangeInfo>
    {
        public ESExchangeInfoSerializer(ESExchangeInfo ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("ServicesCode", UfebsComponent.ServicesCode);
            writer.WriteAttributeString("BeginDate", UfebsComponent.BeginDate);
            // Absent optional attributes read back as null and are therefore left out again on
            // write.
            if (UfebsComponent.EndDate != null)
                writer.WriteAttributeString("EndDate", UfebsComponent.EndDate);
            if (UfebsComponent.ESSize != null)
                writer.WriteAttributeString("ESSize", UfebsComponent.ESSize);
            if (UfebsComponent.ARMNo != null)
                writer.WriteAttributeString("ARMNo", UfebsComponent.ARMNo);
        }

        protected override void writeElements(XmlWriter writer)
        {
            foreach (var c in UfebsComponent.SYVELIOSenderInfo)
                c.Save(writer);
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, EsidNameSpaceAbbrev))
                throw new ESerializerException(UfebsComponent.TagName);
            UfebsComponent.ServicesCode = reader.GetAttribute("ServicesCode");
            UfebsComponent.BeginDate = reader.GetAttribute("BeginDate");
            UfebsComponent.EndDate = reader.GetAttribute("EndDate");
            UfebsComponent.ESSize = reader.GetAttribute("ESSize");
            UfebsComponent.ARMNo = reader.GetAttribute("ARMNo");
        }

        protected override void clearElements()
        {
            // Only the nested list is cleared here; readAttributes overwrites all five attribute
            // properties.
            UfebsComponent.SYVELIOSenderInfo.Clear();
        }

        protected override void readElement(XmlReader reader)
        {
            // Only SYVELIOSenderInfo elements in the Esid namespace are taken. Other children are
            // ignored.
            if (reader.LocalName == "SYVELIOSenderInfo" && reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace(EsidNameSpaceAbbrev))
            {
                // Each match becomes a new SyvelioSenderInfo that loads itself from the reader and
                // is appended, so list order follows document order.
                var ei = new SyvelioSenderInfo();
                ei.Load(reader);
                UfebsComponent.SYVELIOSenderInfo.Add(ei);
            }
        }
    }
}
