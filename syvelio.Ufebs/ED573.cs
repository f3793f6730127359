using obveza.Ufebs.Serialization;
using obveza.Ufebs;

namespace syvelio.Ufebs
{
    /* 573 Eesid__Запрос информации об участниках банковской сети из справочника Банка России
     */
    public class ED573 : Esid
    {
        public string DictionRequest { get; set; }
        public string SYVELIOCustomerProperty { get; set; }

        public ED573() : base() => edType = obveza.Ufebs.Enums.DocTypes.ED573;

        /// <summary>
        /// DictionRequest is written unconditionally, so a null value goes to WriteAttributeString
        /// as is. SYVELIOCustomerProperty is left out when null.
        /// </summary>
        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            sr.Writer.WriteAttributeString("DictionRequest", DictionRequest);
            if (SYVELIOCustomerProperty != null)
                sr.Writer.WriteAttributeString("SYVELIOCustomerProperty", SYVELIOCustomerProperty);
        }

        /// <summary>
        /// This message has no child elements. Only the header attributes are read, and the element
        /// must be in the Esid namespace.
        /// </summary>
        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
                throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            DictionRequest = sr.Reader.GetAttribute("DictionRequest");
            SYVELIOCustomerProperty = sr.Reader.GetAttribute("SYVELIOCustomerProperty");
        }
    }
}
