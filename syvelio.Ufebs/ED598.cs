/*
 * Maps ED598. The base reader and writer handle the attributes first, then ActualReceiver and
 * ReceiptDateTime are added. Child elements EDRefID and the optional InitialED are picked by local
 * name.
 */
using obveza.Ufebs.Serialization;
using obveza.Ufebs;
using obveza.Ufebs.Enums;

namespace syvelio.Ufebs
{
    /* EDe598 Подтверждение доставки документов адресату
     * ActualReceiver – УИС підприємства (адресата)
     * ReceiptDateTime - 	Дата и время подтверждения доставки документа адресату
     * EDRefID - имя файла подтверждаемого документа
     * InitialED
     */
    public class ED598 : Esid
    {
        public string ActualReceiver { get; set; }
        public string ReceiptDateTime { get; set; }

        public InitialED InitialED { get; set; }
        /// <summary>
        /// Created up front, so it is always written and is loaded in place; InitialED, by
        /// contrast, is created anew for each occurrence.
        /// </summary>
        public EDRefID EDRefID { get; set; } = new EDRefID();
        

        public ED598() : base() => edType = DocTypes.ED598;

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // The base reader runs first; the two extra attributes are then read from the same
            // element.
            base.readAttributes(sr);
            ActualReceiver = sr.Reader.GetAttribute("ActualReceiver");
            ReceiptDateTime  = sr.Reader.GetAttribute("ReceiptDateTime");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // Matching uses the local name only, with no namespace check here.
            switch (sr.Reader.LocalName)
            {
                case "EDRefID":
                    EDRefID.Load(sr);
                    break;
                case "InitialED":
                    InitialED = new InitialED();
                    InitialED.Load(sr);
                    break;
            }
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            base.writeAttributes(sr);
            // Both are written without a null check, so null values go to WriteAttributeString as
            // is.
            sr.Writer.WriteAttributeString("ActualReceiver", ActualReceiver);
            sr.Writer.WriteAttributeString("ReceiptDateTime", ReceiptDateTime);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            EDRefID.Save(sr);
            if (InitialED != null) InitialED.Save(sr);
        }

    }
}
