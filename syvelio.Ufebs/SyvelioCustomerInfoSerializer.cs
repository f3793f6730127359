/*
 * Converts a SyvelioCustomerInfo between object and XML. Identifying codes and flags travel as
 * attributes, while Name, EnglishName and a repeatable ESExchangeInfo go as child elements.
 * ESExchangeInfo children are handed to their own components, which use ESExchangeInfoSerializer.
 * Reading rejects an element in the wrong namespace in readAttributes and skips foreign-namespace
 * children in readElement.
 */
using System;
using System.Xml;
using obveza.Ufebs;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    public class SyvelioCustomerInfoSerializer : TUfebsComponentSerializer<SyvelioCustomerInfo>
    {
        public SyvelioCustomerInfoSerializer(SyvelioCustomerInfo ufebs_component) : base(ufebs_component) { }

        /// <summary>
        /// UIS and BIC are always written. Flags are left out only when null, while AUIS and
        /// SYVELIOCustomerProperty are also left out when they are empty strings.
        /// </summary>
        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);
            writer.WriteAttributeString("BIC", UfebsComponent.BIC);
            if (UfebsComponent.SWIFTBIC != null)
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
            if (UfebsComponent.IsFreeServices != null)
                writer.WriteAttributeString("IsFreeServices", UfebsComponent.IsFreeServices);
            if (UfebsComponent.IsFreeIncomingServices != null)
                writer.WriteAttributeString("IsFreeIncomingServices", UfebsComponent.IsFreeIncomingServices);
            if (UfebsComponent.IsSuspensedExchange != null)
                writer.WriteAttributeString("IsSuspensedExchange", UfebsComponent.IsSuspensedExchange);
            if (UfebsComponent.IsDailyDispatchES != null)
                writer.WriteAttributeString("IsDailyDispatchES", UfebsComponent.IsDailyDispatchES);
            if (UfebsComponent.ChangeType != null)
                writer.WriteAttributeString("ChangeType", UfebsComponent.ChangeType);
            // Example: reading AUIS="" stores an empty string, so the next write omits AUIS and
            // the round trip drops the attribute.
            if (!String.IsNullOrEmpty(UfebsComponent.AUIS))
                writer.WriteAttributeString("AUIS", UfebsComponent.AUIS);
            if (!String.IsNullOrEmpty(UfebsComponent.SYVELIOCustomerProperty))
                writer.WriteAttributeString("SYVELIOCustomerProperty", UfebsComponent.SYVELIOCustomerProperty);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // Name is written without a null check, using the literal prefix ed and no namespace
            // URI, so the writer resolves ed from its in-scope declarations; readElement accepts
            // it back only if ed maps to the Esid namespace.
            writer.WriteElementString("ed", "Name", null, UfebsComponent.Name);
            if (UfebsComponent.EnglishName != null)
                writer.WriteElementString("ed", "EnglishName", null, UfebsComponent.EnglishName);
            // Exchange entries follow the names, in list order, and each is saved by its own
            // serializer.
            foreach (var c in UfebsComponent.ESExchangeInfo)
                c.Save(writer);
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, EsidNameSpaceAbbrev))
                throw new ESerializerException(UfebsComponent.TagName);
            UfebsComponent.UIS = reader.GetAttribute("UIS");
            UfebsComponent.BIC = reader.GetAttribute("BIC");
            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
            UfebsComponent.IsFreeServices = reader.GetAttribute("IsFreeServices");
            UfebsComponent.IsFreeIncomingServices = reader.GetAttribute("IsFreeIncomingServices");
            UfebsComponent.IsSuspensedExchange = reader.GetAttribute("IsSuspensedExchange");
            UfebsComponent.IsDailyDispatchES = reader.GetAttribute("IsDailyDispatchES");
            UfebsComponent.ChangeType = reader.GetAttribute("ChangeType");
            // Values are stored exactly as read: absent attributes become null, and empty ones
            // stay empty strings.
            UfebsComponent.AUIS = reader.GetAttribute("AUIS");
            UfebsComponent.SYVELIOCustomerProperty = reader.GetAttribute("SYVELIOCustomerProperty");
            
        }

        protected override void clearElements()
        {
            // Only the exchange list is emptied here; Name and EnglishName are replaced only when
            // those children are read.
            UfebsComponent.ESExchangeInfo.Clear();
        }

        protected override void readElement(XmlReader reader)
        {
            var ns = BaseEDSerializer.NSManager.LookupNamespace(EsidNameSpaceAbbrev);
            // Children in any other namespace are skipped without error.
            if (reader.NamespaceURI != ns)
                return;
            switch (reader.LocalName)
            {
                case "Name":
                    // XmlReader.ReadString returns the text content of the current element, which
                    // becomes the name.
                    UfebsComponent.Name = reader.ReadString();
                    break;
                case "EnglishName":
                    UfebsComponent.EnglishName = reader.ReadString();
                    break;
                case "ESExchangeInfo":
                    var di = new ESExchangeInfo();
                    // A new entry is created for each occurrence and appended, keeping document
                    // order.
                    di.Load(reader);
                    UfebsComponent.ESExchangeInfo.Add(di);
                    break;
            }
        }
    }
}
