/*
 * Implements the ED509 document: header attributes, optional sender and receiver SWIFT BIC
 * attributes, a list of ISO containers and an optional InitialED reference, all read and written
 * through a BaseEDSerializer. On write, attributes go out first, then every container in list
 * order, then InitialED if set. On read, the element must be in the ed namespace; attributes are
 * copied, and readElement dispatches each child by local name to the container list or to
 * InitialED.
 */
using obveza.Ufebs;
using System.Collections.Generic;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    [obveza.Ufebs.Serialization.Serializer(typeof(ED509))]
    public class ED509 : Esid, IServiceOfficeClientEd
    {
        /// <summary>
        /// Код SWIFT BIC отправителя 
        /// </summary>
        public string SenderSWIFTBIC { get; set; }

        /// <summary>
        /// Фактический получатель
        /// </summary>
        public string ActualReceiver { get; set; }

        /// <summary>
        /// Код SWIFT BIC вероятного получателя
        /// </summary>
        public string ReceiverSWIFTBIC { get; set; }

        /// <summary>
        /// Кол-во вложенных платежных документов
        /// </summary>
        public string ISOContainerQuantity { get; set; }

        /// <summary>
        /// ISO Докумэнт
        /// </summary>
        public List<ED509IsoContainer> ISOContainer { get; set; } = new List<ED509IsoContainer>();

        /// <summary>
        /// Исходный ЭС
        /// </summary>
        public InitialED InitialED { get; set; }

        public ED509() : base()
        {
            // edType picks the document kind, and its text is what readAttributes puts into the
            // exception when the namespace check fails.
            edType = DocTypes.v509;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString(nameof(EDNo), EDNo);
            sr.Writer.WriteAttributeString(nameof(EDDate), EDDate);
            sr.Writer.WriteAttributeString(nameof(EDAuthor), EDAuthor);
            // SenderSWIFTBIC and ReceiverSWIFTBIC are skipped when null, and GetAttribute returns
            // null for an absent attribute, so a missing value stays missing across a load and
            // save; the other attributes are written unconditionally.
            if (SenderSWIFTBIC != null)
                sr.Writer.WriteAttributeString(nameof(SenderSWIFTBIC), SenderSWIFTBIC);
            sr.Writer.WriteAttributeString(nameof(ActualReceiver), ActualReceiver);
            if (ReceiverSWIFTBIC != null)
                sr.Writer.WriteAttributeString(nameof(ReceiverSWIFTBIC), ReceiverSWIFTBIC);
            // ISOContainerQuantity is not derived from ISOContainer.Count: three containers with a
            // quantity of "2" are written exactly so, so whoever fills the list has to set this
            // value as well.
            sr.Writer.WriteAttributeString(nameof(ISOContainerQuantity), ISOContainerQuantity);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            foreach (var container in ISOContainer)
            {
                container.Save(sr);
            }
            // InitialED is written only when set, and always after all containers.
            if (InitialED != null)
                ((EDRefID)InitialED).Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            EDNo = sr.Reader.GetAttribute(nameof(EDNo));
            EDDate = sr.Reader.GetAttribute(nameof(EDDate));
            EDAuthor = sr.Reader.GetAttribute(nameof(EDAuthor));
            SenderSWIFTBIC = sr.Reader.GetAttribute(nameof(SenderSWIFTBIC));
            ActualReceiver = sr.Reader.GetAttribute(nameof(ActualReceiver));
            ReceiverSWIFTBIC = sr.Reader.GetAttribute(nameof(ReceiverSWIFTBIC));
            ISOContainerQuantity = sr.Reader.GetAttribute(nameof(ISOContainerQuantity));
        }

        protected override void readElement(BaseEDSerializer sr)
        {

            // Matching uses the local name only; nameof(ISOContainer) yields "ISOContainer", which
            // has to equal TAG_NAME in ED509IsoContainer for containers to load.
            if (sr.Reader.LocalName == nameof(ISOContainer))
            {
                var container = new ED509IsoContainer();
                container.Load(sr);
                ISOContainer.Add(container);
            }
            // The property holds one value, so a second InitialED element replaces the first.
            if (sr.Reader.LocalName == nameof(InitialED))
            {
                InitialED = new InitialED();
                ((EDRefID)InitialED).Load(sr);
            }
        }
    }
}
