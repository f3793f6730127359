/*
 * Maps an ED506 document to and from XML. The root carries EDNo, EDDate, EDAuthor, optional sender
 * and receiver SWIFT codes, ActualReceiver and an ISO container count. Its children are any number
 * of ISOContainer elements followed by an optional InitialED. Each IsoContainer carries FormatType
 * and TerminalSessionNum attributes and an ISODocument element whose text passes through
 * unchanged.
 */
using System.Collections.Generic;
using System.Xml;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    ////////////////////////////////////////////////////////////////////////////////////////////
    // Документ
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class ED506 : Esid, IServiceOfficeClientEd
    {
        public string SenderSWIFTBIC { get; set; }
        public string ActualReceiver { get; set; }
        public string ReceiverSWIFTBIC { get; set; }
        public string ISOContainerQuantity { get; set; }
        public List<IsoContainer> ISOContainer { get; set; } = new List<IsoContainer>();
        public InitialED InitialED { get; set; }

        public ED506()
        {
            this.edType = DocTypes.Ed506;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            // SenderSWIFTBIC and ReceiverSWIFTBIC are optional and are left out when null.
            // ActualReceiver and ISOContainerQuantity are written in every case.
            if (SenderSWIFTBIC != null)
                sr.Writer.WriteAttributeString("SenderSWIFTBIC", SenderSWIFTBIC);
            sr.Writer.WriteAttributeString("ActualReceiver", ActualReceiver);
            if (ReceiverSWIFTBIC != null)
                sr.Writer.WriteAttributeString("ReceiverSWIFTBIC", ReceiverSWIFTBIC);
            // The count is written as stored rather than taken from ISOContainer.Count, so the
            // caller keeps it consistent with the list.
            sr.Writer.WriteAttributeString("ISOContainerQuantity", ISOContainerQuantity);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            // Containers are written in list order, ahead of InitialED.
            foreach (var i in ISOContainer)
                i.Save(sr);
            if (InitialED != null)
                InitialED.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // Loading stops with ESerializerException naming the document type when the root is
            // outside the ed namespace. Children are then matched by local name only.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());
            this.EDNo = sr.Reader.GetAttribute("EDNo");
            this.EDDate = sr.Reader.GetAttribute("EDDate");
            this.EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            this.SenderSWIFTBIC = sr.Reader.GetAttribute("SenderSWIFTBIC");
            this.ActualReceiver = sr.Reader.GetAttribute("ActualReceiver");
            this.ReceiverSWIFTBIC = sr.Reader.GetAttribute("ReceiverSWIFTBIC");
            this.ISOContainerQuantity = sr.Reader.GetAttribute("ISOContainerQuantity");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // Each ISOContainer is appended in document order, and the return keeps the InitialED
            // test from running for it.
            if (sr.Reader.LocalName == "ISOContainer")
            {
                var isoCnt = new IsoContainer();
                isoCnt.Load(sr);
                this.ISOContainer.Add(isoCnt);
                return;
            }

            if (sr.Reader.LocalName == "InitialED")
                (this.InitialED = new InitialED()).Load(sr);
        }
    }

    public class IsoContainer : AttachmentContainer
    {
        private const string TAG_NAME = "ISOContainer";

        public IsoContainer() : base(TAG_NAME)
        {
        }

        public IsoContainer(
            string terminalSessionNumber,
            string formatType,
            string isoDocument) : base(TAG_NAME, terminalSessionNumber, formatType)
        {
            ISODocument = isoDocument;
        }

        public string ISODocument { get; set; }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new IsoContainerSerializer(this);
        }
    }

    public class IsoContainerSerializer : TUfebsComponentSerializer<IsoContainer>
    {
        public IsoContainerSerializer(IsoContainer iso_container) : base(iso_container)
        {
        }

        protected override void readAttributes(XmlReader reader)
        {
            // No namespace check is made here. The attributes are read from the current element,
            // and a missing attribute gives null.
            UfebsComponent.FormatType = reader.GetAttribute("FormatType");
            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
        }

        protected override void readElement(XmlReader reader)
        {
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
            // The ed prefix is given without a namespace URI, so it must already be bound in scope
            // when the container is saved.
            writer.WriteElementString("ed", "ISODocument", null, UfebsComponent.ISODocument);
        }
    }
}
