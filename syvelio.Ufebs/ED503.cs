/*
 * Maps an ED503 document to and from XML. The root carries EDNo, EDDate, EDAuthor, SWIFT sender
 * and receiver codes, ActualReceiver, a container count and an optional IsNotice flag. Its
 * children are any number of SWIFTContainer elements followed by an optional InitialED. Each
 * container carries FormatType and TerminalSessionNum attributes and a SWIFTDocument element. The
 * document text is kept decoded in memory and crosses the XML boundary only as Base64 of its code
 * page 1251 bytes, through SWIFTDocumentBase64.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    ////////////////////////////////////////////////////////////////////////////////////////////
    // Документ
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class ED503 : Esid, IServiceOfficeClientEd
    {
        public string SenderSWIFTBIC { get; set; }
        public string ActualReceiver { get; set; }
        public string ReceiverSWIFTBIC { get; set; }
        public string SWIFTContainerQuantity { get; set; }
        public string IsNotice { get; set; }
        public List<SwiftContainer> SWIFTContainer { get; set; } = new List<SwiftContainer>();
        public InitialED InitialED { get; set; }

        public ED503()
        {
            this.edType = DocTypes.Ed503;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", this.EDNo);
            sr.Writer.WriteAttributeString("EDDate", this.EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", this.EDAuthor);
            sr.Writer.WriteAttributeString("SenderSWIFTBIC", this.SenderSWIFTBIC);
            sr.Writer.WriteAttributeString("ActualReceiver", this.ActualReceiver);
            sr.Writer.WriteAttributeString("ReceiverSWIFTBIC", this.ReceiverSWIFTBIC);
            // SWIFTContainerQuantity is written as stored and is not derived from
            // SWIFTContainer.Count, so the caller has to keep the two in step.
            sr.Writer.WriteAttributeString("SWIFTContainerQuantity", this.SWIFTContainerQuantity);
            // IsNotice is the only optional root attribute and is left out when null. On read,
            // GetAttribute returns null for a missing attribute, so an absent flag round-trips as
            // null.
            if (this.IsNotice != null)
                sr.Writer.WriteAttributeString("IsNotice", this.IsNotice);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            // Containers are written in list order before InitialED. readElement below matches
            // children by name, so loading does not depend on that order.
            foreach(var i in this.SWIFTContainer)
                i.Save(sr);
            if (this.InitialED != null)
                this.InitialED.Save(sr);
        }
        protected override void readAttributes(BaseEDSerializer sr)
        {
            this.EDNo = sr.Reader.GetAttribute("EDNo");
            this.EDDate = sr.Reader.GetAttribute("EDDate");
            this.EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            this.SenderSWIFTBIC = sr.Reader.GetAttribute("SenderSWIFTBIC");
            this.ActualReceiver = sr.Reader.GetAttribute("ActualReceiver");
            this.ReceiverSWIFTBIC = sr.Reader.GetAttribute("ReceiverSWIFTBIC");
            this.SWIFTContainerQuantity = sr.Reader.GetAttribute("SWIFTContainerQuantity");
            this.IsNotice = sr.Reader.GetAttribute("IsNotice");
        }
        protected override void readElement(BaseEDSerializer sr)
        {
            // Each child must match both the local name and the namespace URI bound to the ed
            // prefix, so a same-named element in another namespace is ignored. Containers are
            // appended in document order.
            if ((sr.Reader.LocalName == "SWIFTContainer") && (sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
            {
                SwiftContainer swiftCnt = new SwiftContainer();
                swiftCnt.Load(sr);
                this.SWIFTContainer.Add(swiftCnt);
            }
            if ((sr.Reader.LocalName == "InitialED") && (sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
            {
                // A new InitialED replaces any earlier one, so if several appear only the last is
                // kept.
                InitialED = new InitialED();
                InitialED.Load(sr);
            }
        }
    }

    public class SwiftContainer : AttachmentContainer
    {
        private const string TAG_NAME = "SWIFTContainer";

        public SwiftContainer() : base(TAG_NAME) { }

        public SwiftContainer(string terminalSessionNumber, string formatType, string swiftDocument) : base(TAG_NAME, terminalSessionNumber, formatType)
        {
            SWIFTDocument = swiftDocument;
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SwiftContainerSerializer(this);
        }

        public string SWIFTDocument { get; set; }

        /// <summary>
        /// The getter encodes SWIFTDocument to code page 1251 bytes and Base64s them: for example,
        /// "AB" gives bytes 0x41 0x42 and then "QUI=". The setter reverses this. SWIFTDocument must
        /// be set before the getter is read, because Encoding.GetBytes rejects a null string. A
        /// value that is not valid Base64 makes the setter throw FormatException.
        /// </summary>
        public string SWIFTDocumentBase64
        {
            get { return Convert.ToBase64String(Encoding.GetEncoding(1251).GetBytes(SWIFTDocument)); }
            set { SWIFTDocument = Encoding.GetEncoding(1251).GetString(Convert.FromBase64String(value)); }
        }
    }

    class SwiftContainerSerializer : TUfebsComponentSerializer<SwiftContainer>
    {
        public SwiftContainerSerializer(SwiftContainer swift_container) : base(swift_container) { }

        protected override void readAttributes(XmlReader reader)
        {
            // A container element outside the ed namespace stops loading with ESerializerException
            // carrying the tag name.
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);
            UfebsComponent.FormatType = reader.GetAttribute("FormatType");
            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
        }

        protected override void readElement(XmlReader reader)
        {
            if ((reader.LocalName == "SWIFTDocument") && checkReaderNamespace(reader, "ed"))
                UfebsComponent.SWIFTDocumentBase64 = reader.ReadString();
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("FormatType", UfebsComponent.FormatType);
            writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // The ed prefix is passed with no namespace URI, so it must already be bound in scope.
            // The value written is the Base64 form that readElement decodes.
            writer.WriteElementString("ed", "SWIFTDocument", null, UfebsComponent.SWIFTDocumentBase64);
        }
    }
}
