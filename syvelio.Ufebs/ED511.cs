/*
 * Implements the ED511 document as a flat set of fifteen attributes: EDNo, EDDate, EDAuthor and
 * EDReceiver, a service period, BIC, INN, KPP and PayeePersonalAcc, and five amounts. It defines
 * no child elements of its own. writeAttributes and readAttributes handle the same names in the
 * same order, and reading first requires the element to be in the ed namespace.
 */
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    [obveza.Ufebs.Serialization.Serializer(typeof(ED511))]
    public class ED511 : Esid
    {
        /// <summary>
        /// Дата начала периода оказания услуг
        /// </summary>
        public string ServicesBeginDate { get; set; }

        /// <summary>
        /// Дата окончания периода оказания услуг
        /// </summary>
        public string ServicesEndDate { get; set; }

        /// <summary>
        /// Код BIC
        /// </summary>
        public string BIC { get; set; }

        /// <summary>
        /// ИНН
        /// </summary>
        public string INN { get; set; }

        /// <summary>
        /// КПП
        /// </summary>
        public string KPP { get; set; }

        /// <summary>
        /// Лицевой счет получателя
        /// </summary>
        public string PayeePersonalAcc { get; set; }

        /// <summary>
        /// Начисленная сумма
        /// </summary>
        public string ChargedSum { get; set; }

        /// <summary>
        /// Сумма к оплате
        /// </summary>
        public string PrepaymentSum { get; set; }

        /// <summary>
        /// Сумма переплаты
        /// </summary>
        public string OverpaymentSum { get; set; }

        /// <summary>
        /// Сумма доначислений
        /// </summary>
        public string ExtraChargeSum { get; set; }


        /// <summary>
        /// Сумма
        /// </summary>
        public string Sum { get; set; }

        public ED511() : base()
        {
            edType = DocTypes.v511;
        }

        /// <summary>
        /// Every attribute is written unconditionally, with no null check, unlike the optional
        /// SWIFT BIC attributes in ED509.
        /// </summary>
        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString(nameof(EDNo), EDNo);
            sr.Writer.WriteAttributeString(nameof(EDDate), EDDate);
            sr.Writer.WriteAttributeString(nameof(EDAuthor), EDAuthor);
            sr.Writer.WriteAttributeString(nameof(EDReceiver), EDReceiver);
            sr.Writer.WriteAttributeString(nameof(ServicesBeginDate), ServicesBeginDate);
            sr.Writer.WriteAttributeString(nameof(ServicesEndDate), ServicesEndDate);
            sr.Writer.WriteAttributeString(nameof(BIC), BIC);
            sr.Writer.WriteAttributeString(nameof(INN), INN);
            sr.Writer.WriteAttributeString(nameof(KPP), KPP);
            sr.Writer.WriteAttributeString(nameof(PayeePersonalAcc), PayeePersonalAcc);
            // The amounts are plain strings copied through without parsing, so Sum is not computed
            // from ChargedSum, PrepaymentSum, OverpaymentSum or ExtraChargeSum, and no number
            // format is imposed here.
            sr.Writer.WriteAttributeString(nameof(ChargedSum), ChargedSum);
            sr.Writer.WriteAttributeString(nameof(PrepaymentSum), PrepaymentSum);
            sr.Writer.WriteAttributeString(nameof(OverpaymentSum), OverpaymentSum);
            sr.Writer.WriteAttributeString(nameof(ExtraChargeSum), ExtraChargeSum);
            sr.Writer.WriteAttributeString(nameof(Sum), Sum);


        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // The reader's namespace URI is compared with the ed mapping in sr.NSMan, and a
            // mismatch throws with the text of edType before any field is touched.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            // An attribute missing from the input sets its property to null, replacing any earlier
            // value.
            EDNo = sr.Reader.GetAttribute(nameof(EDNo));
            EDDate = sr.Reader.GetAttribute(nameof(EDDate));
            EDAuthor = sr.Reader.GetAttribute(nameof(EDAuthor));
            EDReceiver = sr.Reader.GetAttribute(nameof(EDReceiver));
            ServicesBeginDate = sr.Reader.GetAttribute(nameof(ServicesBeginDate));
            ServicesEndDate = sr.Reader.GetAttribute(nameof(ServicesEndDate));
            BIC = sr.Reader.GetAttribute(nameof(BIC));
            INN = sr.Reader.GetAttribute(nameof(INN));
            KPP = sr.Reader.GetAttribute(nameof(KPP));
            PayeePersonalAcc = sr.Reader.GetAttribute(nameof(PayeePersonalAcc));
            ChargedSum = sr.Reader.GetAttribute(nameof(ChargedSum));
            PrepaymentSum = sr.Reader.GetAttribute(nameof(PrepaymentSum));
            OverpaymentSum = sr.Reader.GetAttribute(nameof(OverpaymentSum));
            ExtraChargeSum = sr.Reader.GetAttribute(nameof(ExtraChargeSum));
            Sum = sr.Reader.GetAttribute(nameof(Sum));
        }
    }
}
