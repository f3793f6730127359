/*
 * Holds ED599, which carries only the header attributes EDNo, EDDate and EDAuthor and no child
 * elements.
 */
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    /* Уведомление об отказе в доставки документов адресату 
     */
    public class ED599 : Esid
    {
        public ED599() : base() => edType = DocTypes.ED599;

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            // All three are written without null checks.
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
        }
        protected override void readAttributes(BaseEDSerializer sr)
        {
            // An element outside the Esid namespace throws ESerializerException, named by the
            // message type, before any field is read.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
                throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
        }
    }
}
