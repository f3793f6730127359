/*
 * Models the ED514 document, which carries SWIFT MX containers and an optional InitialED, through
 * the BaseEDSerializer hooks of Esid. Unlike ED513, it calls the base attribute hooks first and
 * then adds its own attributes, so the shared header is handled by Esid. Writing emits every
 * SWIFTMXContainer in list order and then InitialED. Reading appends each container and replaces
 * InitialED on each occurrence. Each container keeps FormatType and TerminalSessionNum as
 * attributes and its payload as SWIFTDocument text.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;
using System.Collections.Generic;
using System.Xml;

namespace syvelio.Ufebs
{
    public class ED514 : Esid, IServiceOfficeClientEd
    {
        public string SenderSWIFTBIC { get; set; }

        public string ActualReceiver { get; set; }

        public string ReceiverSWIFTBIC { get; set; }

        public string SWIFTContainerQuantity { get; set; }

        public string IsNotice { get; set; }

        public List<SwiftMxContainer> SwiftMxContainer { get; set; }

        public InitialED InitialED { get; set; }

        public ED514()
            : base()
        {
            edType = obveza.Ufebs.Enums.DocTypes._514;
            SwiftMxContainer = new List<SwiftMxContainer>();
        }

        protected override void clear()
        {
            // Empties the container list through the base clear hook; InitialED is left as it is.
            SwiftMxContainer.Clear();
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            // перебираем все контейнеры и сохраняем их
            foreach (SwiftMxContainer container in SwiftMxContainer)
            {
                container.Save(sr);
            }

            // The null-conditional call skips InitialED when none was set or read.
            InitialED?.Save(sr);
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            base.writeAttributes(sr);

            // All four attributes are written unconditionally, even the SWIFTBIC values that ED513
            // omits when null.
            sr.Writer.WriteAttributeString("SenderSWIFTBIC", SenderSWIFTBIC);
            sr.Writer.WriteAttributeString("ActualReceiver", ActualReceiver);
            sr.Writer.WriteAttributeString("ReceiverSWIFTBIC", ReceiverSWIFTBIC);
            sr.Writer.WriteAttributeString("SWIFTContainerQuantity", SWIFTContainerQuantity);

            // IsNotice is the only optional attribute here and is omitted only when null.
            if (IsNotice != null)
                sr.Writer.WriteAttributeString("IsNotice", IsNotice);
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // Matches on local name: each SWIFTMXContainer becomes a new SwiftMxContainer appended
            // in order, and a later InitialED replaces an earlier one.
            if (sr.Reader.LocalName == "SWIFTMXContainer")
            {
                var item = new SwiftMxContainer();
                item.Load(sr);
                SwiftMxContainer.Add(item);
            }
            else if (sr.Reader.LocalName == "InitialED")
            {
                InitialED = new InitialED();
                InitialED.Load(sr);
            }
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // The namespace is checked before the base reads anything, so an element outside "ed"
            // fails with no attributes taken.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            base.readAttributes(sr);

            SenderSWIFTBIC = sr.Reader.GetAttribute("SenderSWIFTBIC");
            ActualReceiver = sr.Reader.GetAttribute("ActualReceiver");
            ReceiverSWIFTBIC = sr.Reader.GetAttribute("ReceiverSWIFTBIC");
            SWIFTContainerQuantity = sr.Reader.GetAttribute("SWIFTContainerQuantity");
            // Any attribute that is missing, IsNotice included, reads as null.
            IsNotice = sr.Reader.GetAttribute("IsNotice");
        }
    }

    public class SwiftMxContainer : AttachmentContainer
    {
        private const string TAG_NAME = "SWIFTMXContainer";

        public string SWIFTDocument { get; set; }

        /// <summary>
        /// ED514.readElement uses this constructor before Load fills the container.
        /// </summary>
        public SwiftMxContainer() : base(TAG_NAME) { }

        /// <summary>
        /// Builds a container ready to save; the session number and format go to the
        /// AttachmentContainer base under the SWIFTMXContainer tag.
        /// </summary>
        public SwiftMxContainer(string terminalSessionNumber, string formatType, string swiftDocument) : base(TAG_NAME, terminalSessionNumber, formatType)
        {
            SWIFTDocument = swiftDocument;
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SwiftMxContainerSerializer(this);
        }
    }

    public class SwiftMxContainerSerializer : TUfebsComponentSerializer<SwiftMxContainer>
    {
        public SwiftMxContainerSerializer(SwiftMxContainer ufebs_component) : base(ufebs_component) { }


        protected override void readAttributes(XmlReader reader)
        {
            UfebsComponent.FormatType = reader.GetAttribute("FormatType");
            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
        }

        protected override void readElement(XmlReader reader)
        {
            // ReadString keeps the SWIFTDocument text content as an unparsed string.
            if (reader.LocalName == "SWIFTDocument")
                UfebsComponent.SWIFTDocument = reader.ReadString();
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("FormatType", UfebsComponent.FormatType);
            writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // The "ed" prefix with a null namespace makes the writer take the namespace bound to
            // that prefix in scope.
            writer.WriteElementString("ed", "SWIFTDocument", null, UfebsComponent.SWIFTDocument);
        }
    }

}
