/*
 * Maps an ED504 document to and from XML. The root holds EDNo, EDDate, EDAuthor, ActualReceiver
 * and a TSLC container count. Its children are any number of TSLCContainer elements followed by an
 * optional InitialED. Each TslcContainer carries FormatType and TerminalSessionNum attributes and
 * a TSLCDocument element whose text is stored and written unchanged, with no encoding step.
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
    public class ED504 : Esid
    {
        public string ActualReceiver { get; set; }
        public string TSLCContainerQuantity { get; set; }
        public List<TslcContainer> TSLCContainer { get; set; } = new List<TslcContainer>();
        public InitialED InitialED { get; set; }

        public ED504()
        {
            this.edType = DocTypes.Ed504;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            sr.Writer.WriteAttributeString("ActualReceiver", ActualReceiver);
            // All five attributes are written unconditionally. TSLCContainerQuantity is not
            // computed from the list, so the caller sets it to match.
            sr.Writer.WriteAttributeString("TSLCContainerQuantity", TSLCContainerQuantity);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            foreach (var i in TSLCContainer)
                i.Save(sr);
            if (InitialED != null)
                InitialED.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // Loading fails with ESerializerException naming the document type when the root is
            // not in the namespace bound to the ed prefix. Children are then matched by local name
            // only.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());
            this.EDNo = sr.Reader.GetAttribute("EDNo");
            this.EDDate = sr.Reader.GetAttribute("EDDate");
            this.EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            this.ActualReceiver = sr.Reader.GetAttribute("ActualReceiver");
            this.TSLCContainerQuantity = sr.Reader.GetAttribute("TSLCContainerQuantity");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // Each TSLCContainer is loaded and appended in document order, and the early return
            // skips the InitialED test for it.
            if (sr.Reader.LocalName == "TSLCContainer")
            {
                var tslcCnt = new TslcContainer();
                tslcCnt.Load(sr);
                this.TSLCContainer.Add(tslcCnt);
                return;
            }
            if (sr.Reader.LocalName == "InitialED")
                (this.InitialED = new InitialED()).Load(sr);
        }
    }

    public class TslcContainer : AttachmentContainer
    {
        private const string TAG_NAME = "TSLCContainer";

        public TslcContainer() : base(TAG_NAME)
        {
        }

        public TslcContainer(
            string terminalSessionNumber,
            string formatType,
            string isoDocument) : base(TAG_NAME, terminalSessionNumber, formatType)
        {
            TSLCDocument = isoDocument;
        }

        /// <summary>
        /// Private backing property for TSLCDocument; the public property only forwards to it.
        /// </summary>
        private string TSLCDoc { get; set; }

        public string TSLCDocument
        {
            get { return TSLCDoc;}
            set { TSLCDoc = value; }
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new TslcContainerSerializer(this);
        }
    }

    class TslcContainerSerializer : TUfebsComponentSerializer<TslcContainer>
    {
        public TslcContainerSerializer(TslcContainer tslc_container) : base(tslc_container)
        {
        }

        protected override void readAttributes(XmlReader reader)
        {
            // Unlike SwiftContainerSerializer, this reads attributes without checking the
            // element's namespace, and a missing attribute gives null.
            UfebsComponent.FormatType = reader.GetAttribute("FormatType");
            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
        }

        protected override void readElement(XmlReader reader)
        {
            if (reader.LocalName == "TSLCDocument")
                UfebsComponent.TSLCDocument = reader.ReadString();
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("FormatType", UfebsComponent.FormatType);
            writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // The ed prefix is passed without a namespace URI, so an enclosing element must
            // already bind it when this is written.
            writer.WriteElementString("ed", "TSLCDocument", null, UfebsComponent.TSLCDocument);
        }
    }
}
