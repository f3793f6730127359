/*
 * Converts an ED201 document to and from XML through a BaseEDSerializer. The write overrides emit
 * header and control attributes and then child elements under the "ed" prefix. The read overrides
 * fill the same properties back from the serializer's Reader, using NSMan to resolve the "ed"
 * namespace. Optional values are written only when they are non-null.
 */
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
    public class ED201 : Esid
    {
        public ED201() : base() 
        {
            // Sets the type tag that readAttributes also uses as the exception message when the
            // namespace does not match.
            edType = obveza.Ufebs.Enums.DocTypes.ED201;
        }
        public string CtrlCode { get; set; }
        public string CtrlTime { get; set; }
        public string Annotation { get; set; }
        public string ErrorDiagnostic { get; set; }
        public string MsgID { get; set; }
        public EDRefID EDRefID { get; set; }
        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            // EDReceiver is the only optional attribute here; CtrlCode and CtrlTime are written
            // with no null check.
            if (EDReceiver != null) sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);
            sr.Writer.WriteAttributeString("CtrlCode", CtrlCode);
            sr.Writer.WriteAttributeString("CtrlTime", CtrlTime);
        }
        protected override void writeElements(BaseEDSerializer sr)
        {
            // Annotation is written with no null check, unlike the three optional children after
            // it.
            sr.Writer.WriteElementString("ed", "Annotation", null, Annotation);
            if (ErrorDiagnostic != null) sr.Writer.WriteElementString("ed", "ErrorDiagnostic", null, ErrorDiagnostic);
            if (MsgID != null) sr.Writer.WriteElementString("ed", "MsgID", null, MsgID);
            if (EDRefID != null) EDRefID.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // Rejects the document if its element is outside the namespace bound to the "ed"
            // prefix, before any attribute is read; an attribute that is absent then reads as
            // null.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed")) throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            EDReceiver = sr.Reader.GetAttribute("EDReceiver");
            CtrlCode = sr.Reader.GetAttribute("CtrlCode");
            CtrlTime = sr.Reader.GetAttribute("CtrlTime");
        }
        /// <summary>
        /// Handles one child element per call; a child whose name or namespace matches no branch is
        /// left unread by this method.
        /// </summary>
        protected override void readElement(BaseEDSerializer sr)
        {
            if (sr.Reader.LocalName == "Annotation" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
            {
                Annotation = sr.Reader.ReadString();
            }
            else if (sr.Reader.LocalName == "ErrorDiagnostic" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
            {
                ErrorDiagnostic = sr.Reader.ReadString();
            }
            else if (sr.Reader.LocalName == "MsgID" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
            {
                MsgID = sr.Reader.ReadString();
            }
            else if (sr.Reader.LocalName == "EDRefID" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
            {
                // A new EDRefID replaces any earlier one and then reads its own content from the
                // current reader position.
                EDRefID = new EDRefID();
                EDRefID.Load(sr);
            }
            
        }
    }
}
