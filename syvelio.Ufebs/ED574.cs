using System.Collections.Generic;
using obveza.Ufebs.Serialization;
using obveza.Ufebs;

namespace syvelio.Ufebs
{
    /* 574 Esid__Информация об участниках банковской сети по данным справочника Банка России
     */
    public class ED574 : Esid
    {
        public string DictionMode { get; set; }
        public InitialED InitialED { get; set; }
        public List<SyvelioCustomerInfo> SyvelioCustomerInfo { get; set; } = new List<SyvelioCustomerInfo>();

        public ED574() : base() => edType = obveza.Ufebs.Enums.DocTypes.ED574;

        /// <summary>
        /// EDReceiver is optional, while DictionMode is always written. Both follow the base
        /// attributes that are written here by hand.
        /// </summary>
        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            if (EDReceiver != null)
                sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);
            sr.Writer.WriteAttributeString("DictionMode", DictionMode);
        }

        /// <summary>
        /// InitialED is written only when present. Participant entries follow in list order, and an
        /// empty list writes no entries.
        /// </summary>
        protected override void writeElements(BaseEDSerializer sr)
        {
            if (InitialED != null) InitialED.Save(sr);
            foreach (SyvelioCustomerInfo ci in this.SyvelioCustomerInfo)
                ci.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
                throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            EDReceiver = sr.Reader.GetAttribute("EDReceiver");
            DictionMode = sr.Reader.GetAttribute("DictionMode");
        }

        /// <summary>
        /// The participant list is cleared so that reloading an instance does not pile up entries
        /// from an earlier read. InitialED is simply replaced on the next read.
        /// </summary>
        protected override void clear()
        {
            this.SyvelioCustomerInfo.Clear();
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            if (sr.Reader.LocalName == "InitialED" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
            {
                InitialED = new InitialED();
                InitialED.Load(sr);
                return;
            }
            // The XML tag is SYVELIOCustomerInfo, written in upper case. This differs from the C#
            // class name and must match the name given in the SyvelioCustomerInfo constructor.
            if (sr.Reader.LocalName == "SYVELIOCustomerInfo" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
            {
                var ci = new SyvelioCustomerInfo();
                ci.Load(sr);
                this.SyvelioCustomerInfo.Add(ci);
            }
        }
    }

    /* Информация об участнике банковской сети по данным справочника Банка России
     * UIS - уникальный идентификационный номер участника обмена
     * BIC - банковский идентикатор участника
     * SWIFTBIC - банковский идентификатор SWIFT, указываемый участником
     * IsFreeServices - признак отсутствия взимания платы за использование универсальных прденажных систем
     * IsFreeIncomingServices - признак отсутствия взимания платы за использование универсальных прденажных систем для входящего трафика
     * IsSuspensedExchange - признак приостановления эл обмена
     * IsDailyDispatchES - ежедневное получение документов участником информационного обмена
     * ChangeType - Тип изменения (Добавление / Редактирование / Удаление), обязательно для отчета при корректировке сведений
     * AUIS - УИС участника обмена в случае преемственности систем расчетов
     * SYVELIOCustomerProperty - признак клиента Банка России 	положительное значение»

     * Name - краткое наименование банка участника обмена
     * EnglishName - Наименование банка участника обмена, указанное на английском языке
     */
    public class SyvelioCustomerInfo : AUfebsComponent
    {
        public string UIS { get; set; }
        public string BIC { get; set; }
        public string SWIFTBIC { get; set; }
        public string IsFreeServices { get; set; }
        public string IsFreeIncomingServices { get; set; }
        public string IsSuspensedExchange { get; set; }
        public string IsDailyDispatchES { get; set; }
        public string ChangeType { get; set; }
        public string AUIS { get; set; }
        public string SYVELIOCustomerProperty { get; set; }
        public string Name { get; set; }
        public string EnglishName { get; set; }
        public List<ESExchangeInfo> ESExchangeInfo { get; set; } = new List<ESExchangeInfo>();
        

        /// <summary>
        /// The tag name given here is the one the serializer writes and the one ED574 matches when
        /// reading.
        /// </summary>
        public SyvelioCustomerInfo() : base("SYVELIOCustomerInfo") { }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SyvelioCustomerInfoSerializer(this);
        }
    }
}
