/*
 * Serializes the ED540 request as attributes only, with no child elements. The header fields and
 * ExchangeTypeCode are always written, while EDTypeNo, InquiryDate and ARMNo appear only when set.
 * Reading throws ESerializerException, named after the message type, for an element outside the
 * Esid namespace.
 */
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    /* 540 Esid__Запрос на получение информации о сетях и статусе клиента из справочника учреждений банков России
     */
    public class ED540 : Esid
    {
        public string ExchangeTypeCode { get; set; }
        public string EDTypeNo { get; set; }
        public string InquiryDate { get; set; }
        public string ARMNo { get; set; }

        public ED540()
            : base()
        {
            edType = obveza.Ufebs.Enums.DocTypes.ED540;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            // The header attributes are written here directly, not through the base writer.
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            sr.Writer.WriteAttributeString("ExchangeTypeCode", ExchangeTypeCode);
            if (EDTypeNo != null)
                sr.Writer.WriteAttributeString("EDTypeNo", EDTypeNo);
            if (InquiryDate != null)
                sr.Writer.WriteAttributeString("InquiryDate", InquiryDate);
            if (ARMNo != null)
                sr.Writer.WriteAttributeString("ARMNo", ARMNo);
            
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
                throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            ExchangeTypeCode = sr.Reader.GetAttribute("ExchangeTypeCode");
            // XmlReader.GetAttribute gives null for an absent attribute, so a missing optional
            // value stays null and is left out again on write, which keeps a read-then-write round
            // trip unchanged.
            EDTypeNo = sr.Reader.GetAttribute("EDTypeNo");
            InquiryDate = sr.Reader.GetAttribute("InquiryDate");
            ARMNo = sr.Reader.GetAttribute("ARMNo");
           
            
        }

    }

}
