/*
 * Models the ED513 document, which carries ISO containers and an optional InitialED, and reads and
 * writes it through the BaseEDSerializer hooks inherited from Esid. Writing emits the header
 * attributes, then each ISOContainer in list order, then InitialED. Reading sends children by
 * local name into new ED513IsoContainer objects or a new InitialED. Each container keeps
 * FormatType and TerminalSessionNum as attributes and the ISO payload as the text of an
 * ISODocument child.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;
using System.Collections.Generic;
using System.Xml;

namespace syvelio.Ufebs
{
    /// <summary>
    /// This class does not call base.writeAttributes or base.readAttributes, so it handles EDNo,
    /// EDDate and EDAuthor directly; ED514 calls the base hooks instead.
    /// </summary>
    public class ED513 : Esid, IServiceOfficeClientEd
    {
        public string SenderSWIFTBIC { get; set; }

        public string ActualReceiver { get; set; }

        public string ReceiverSWIFTBIC { get; set; }

        public string ISOContainerQuantity { get; set; }

        public List<ED513IsoContainer> ISOContainer { get; set; }

        public InitialED InitialED { get; set; }

        public ED513()
            : base()
        {
            edType = obveza.Ufebs.Enums.DocTypes._513;
            ISOContainer = new List<ED513IsoContainer>();
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);

            // Both SWIFTBIC attributes are optional and are left out only when null.
            // ActualReceiver and ISOContainerQuantity are always written.
            if (SenderSWIFTBIC != null)
                sr.Writer.WriteAttributeString("SenderSWIFTBIC", SenderSWIFTBIC);

            sr.Writer.WriteAttributeString("ActualReceiver", ActualReceiver);

            if (ReceiverSWIFTBIC != null)
                sr.Writer.WriteAttributeString("ReceiverSWIFTBIC", ReceiverSWIFTBIC);

            // ISOContainerQuantity is kept as the attribute text and written back as held.
            sr.Writer.WriteAttributeString("ISOContainerQuantity", ISOContainerQuantity);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            foreach (ED513IsoContainer container in ISOContainer)
            {
                container.Save(sr);
            }

            // InitialED goes last, after all containers, and only if one was set or read.
            if (InitialED != null)
                InitialED.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // An element outside the "ed" namespace fails before any attribute is taken, and the
            // exception names the document type.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            SenderSWIFTBIC = sr.Reader.GetAttribute("SenderSWIFTBIC");
            ActualReceiver = sr.Reader.GetAttribute("ActualReceiver");
            ReceiverSWIFTBIC = sr.Reader.GetAttribute("ReceiverSWIFTBIC");
            ISOContainerQuantity = sr.Reader.GetAttribute("ISOContainerQuantity");
        }



        protected override void readElement(BaseEDSerializer sr)
        {
            // Children are told apart by local name only. A repeated InitialED replaces the
            // earlier one, while every ISOContainer is appended in order.
            if (sr.Reader.LocalName == "ISOContainer")
            {
                var item = new ED513IsoContainer();
                item.Load(sr);
                ISOContainer.Add(item);
            }
            else if (sr.Reader.LocalName == "InitialED")
            {
                InitialED = new InitialED();
                InitialED.Load(sr);
            }
        }
    }

    public class ED513IsoContainer : AttachmentContainer
    {
        private const string TAG_NAME = "ISOContainer";

        public string ISODocument { get; set; }

        /// <summary>
        /// ED513.readElement uses this constructor before Load fills the container.
        /// </summary>
        public ED513IsoContainer() : base(TAG_NAME) { }

        /// <summary>
        /// Builds a container ready to save: the session number and format go to the
        /// AttachmentContainer base together with the ISOContainer tag.
        /// </summary>
        public ED513IsoContainer(string terminalSessionNumber, string formatType, string isoDocument) : base(TAG_NAME, terminalSessionNumber, formatType)
        {
            ISODocument = isoDocument;
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new ED513IsoContainerSerializer(this);
        }
    }

    public class ED513IsoContainerSerializer : TUfebsComponentSerializer<ED513IsoContainer>
    {
        public ED513IsoContainerSerializer(ED513IsoContainer iso_container) : base(iso_container) { }


        protected override void readAttributes(XmlReader reader)
        {
            UfebsComponent.FormatType = reader.GetAttribute("FormatType");
            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
        }

        protected override void readElement(XmlReader reader)
        {
            // ReadString takes the element's text content, so the ISO document is stored as a
            // string and not parsed.
            if (reader.LocalName == "ISODocument")
                UfebsComponent.ISODocument = reader.ReadString();
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("FormatType", UfebsComponent.FormatType);
            writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // The "ed" prefix with a null namespace makes the writer use the namespace already
            // bound to that prefix.
            writer.WriteElementString("ed", "ISODocument", null, UfebsComponent.ISODocument);
        }
    }
}
