/*
 * Carries the ED542 request: the header attributes, RepeatReceptInqCode, optional EDTypeNo and
 * ARMNo, and at most one EDRefID child. Reading throws ESerializerException when the element is
 * outside the Esid namespace. The EDRefID child is taken only from that namespace, and other
 * children are ignored.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    public class ED542 : Esid
    {
        public string RepeatReceptInqCode { get; set; }
        public string EDTypeNo { get; set; }
        public string ARMNo { get; set; }
        public EDRefID EDRefID { get; set; }

        public ED542() : base() => edType = obveza.Ufebs.Enums.DocTypes.ED542;

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            // Written without a null check, so a null value goes to WriteAttributeString as is;
            // only EDTypeNo and ARMNo are skipped when null.
            sr.Writer.WriteAttributeString("RepeatReceptInqCode", RepeatReceptInqCode);
            if (EDTypeNo != null)
                sr.Writer.WriteAttributeString("EDTypeNo", EDTypeNo);
            if (ARMNo != null)
                sr.Writer.WriteAttributeString("ARMNo", ARMNo);
        }
        
        protected override void writeElements(BaseEDSerializer sr)
        {
            // EDRefID stays null unless it is set or read, so by default nothing is written for
            // it.
            if (EDRefID != null) EDRefID.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
                throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            RepeatReceptInqCode = sr.Reader.GetAttribute("RepeatReceptInqCode");
            EDTypeNo = sr.Reader.GetAttribute("EDTypeNo");
            ARMNo = sr.Reader.GetAttribute("ARMNo");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // A repeated EDRefID child replaces the earlier one, because a new instance is created
            // each time.
            if (sr.Reader.LocalName == "EDRefID" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
            {
                EDRefID = new EDRefID();
                EDRefID.Load(sr);
            }
        }
    }
}
