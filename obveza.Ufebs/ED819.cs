/*
 * Converts an ED819 document, made of header attributes and an optional free-text element, to and
 * from XML through a BaseEDSerializer, writing optional values only when they are non-null.
 */
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
    public class ED819 : Esid
    {
        public string FreeText { get; set; }

        public ED819() : base() 
        {
            edType = obveza.Ufebs.Enums.DocTypes.ED819;
        }
        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            if (EDReceiver != null) sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);
        }
        protected override void writeElements(BaseEDSerializer sr)
        {
            if (FreeText != null) sr.Writer.WriteElementString("ed", "FreeText", null, FreeText);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // If the element is outside the "ed" namespace, reading stops with the document type
            // name as the message; an attribute that is absent reads as null.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed")) throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            EDReceiver = sr.Reader.GetAttribute("EDReceiver");
        }
        protected override void readElement(BaseEDSerializer sr)
        {
            // Unlike ED201, this match checks only the local name, so a FreeText element in any
            // namespace is accepted, and any other child is left unread here.
            if (sr.Reader.LocalName == "FreeText") FreeText = sr.Reader.ReadString();
        }
    }
}
