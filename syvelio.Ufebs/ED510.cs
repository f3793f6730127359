/*
 * Implements the ED510 document: six header attributes and two lists of service entries, paid and
 * free, with each entry serialising itself. Writing emits the attributes, then every paid entry,
 * then every free entry. Reading checks the ed namespace and copies the attributes. readElement
 * then appends each child to the list named by its local name.
 */
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using System.Collections.Generic;
using obveza.Ufebs.Serialization;


namespace syvelio.Ufebs
{
    [obveza.Ufebs.Serialization.Serializer(typeof(ED510))]
    public class ED510 : Esid
    {
        /// <summary>
        /// Регистрационный номер
        /// </summary>
        public string RegisterNo { get; set; }
        /// <summary>
        /// Общая сумма
        /// </summary>
        public string TotalSum { get; set; }

        /// <summary>
        /// Перечень платных сервисов, отправляемый ЦОС
        /// </summary>
        public List<PayServicesCodeList> PayServicesCodeList { get; set; } = new List<PayServicesCodeList>();

        /// <summary>
        /// Перечень бесплатных сервисов, отправляемый ЦОС
        /// </summary>
        public List<FreeServicesCodeList> FreeServicesCodeList { get; set; } = new List<FreeServicesCodeList>();

        public ED510() : base()
        {
            // edType's text becomes the exception message when the namespace check in
            // readAttributes fails.
            edType = DocTypes.v510;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString(nameof(EDNo), EDNo);
            sr.Writer.WriteAttributeString(nameof(EDDate), EDDate);
            sr.Writer.WriteAttributeString(nameof(EDAuthor), EDAuthor);
            sr.Writer.WriteAttributeString(nameof(EDReceiver), EDReceiver);
            sr.Writer.WriteAttributeString(nameof(RegisterNo), RegisterNo);
            // TotalSum is stored and written as given; nothing here adds up the Sum values of the
            // PayServicesCodeList entries, so it changes only when set.
            sr.Writer.WriteAttributeString(nameof(TotalSum), TotalSum);
        }

        /// <summary>
        /// Paid entries always precede free ones in the output, whatever order they were read in.
        /// </summary>
        protected override void writeElements(BaseEDSerializer sr)
        {
            foreach (var item in PayServicesCodeList)
            {
                item.Save(sr);
            }
            foreach (var item in FreeServicesCodeList)
            {
                item.Save(sr);
            }
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // Throws before any attribute is copied, so a rejected element leaves the earlier
            // values in place.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            EDNo = sr.Reader.GetAttribute(nameof(EDNo));
            EDDate = sr.Reader.GetAttribute(nameof(EDDate));
            EDAuthor = sr.Reader.GetAttribute(nameof(EDAuthor));
            EDReceiver = sr.Reader.GetAttribute(nameof(EDReceiver));
            RegisterNo = sr.Reader.GetAttribute(nameof(RegisterNo));
            TotalSum = sr.Reader.GetAttribute(nameof(TotalSum));

        }

        /// <summary>
        /// Both the paid and the free lists are cleared before a reload.
        /// </summary>
        protected override void clear()
        {
            PayServicesCodeList.Clear();
            FreeServicesCodeList.Clear();
        }


        /// <summary>
        /// Matching uses the local name only, through two independent if tests; an element with
        /// neither name is ignored. Entries are appended, so document order inside each list is
        /// kept.
        /// </summary>
        protected override void readElement(BaseEDSerializer sr)
        {
            if (sr.Reader.LocalName == "PayServicesCodeList")
            {
                var servCode = new PayServicesCodeList();
                servCode.Load(sr);
                PayServicesCodeList.Add(servCode);
            }
            if (sr.Reader.LocalName == "FreeServicesCodeList")
            {
                var servCode = new FreeServicesCodeList();
                servCode.Load(sr);
                FreeServicesCodeList.Add(servCode);
            }
        }
    }
}
