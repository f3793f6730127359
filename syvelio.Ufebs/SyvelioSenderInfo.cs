using System.Collections.Generic;
using obveza.Ufebs;

namespace syvelio.Ufebs
{
    /* Информация об отправителе ЭС
     * UIS - 100200 Уникальный идентификационный номер банка-отправителя.
     * SWIFTBIC - 050500 Банковский идентификатор SWIFT, указываемый банком-отправителем ЭС.
     * SWIFTTypeList - 100503 Код типа сообщения SWIFT.
     * TSLCTypeList - 100504 Код типа финансового документа.
     * ISOTypeList - 100505 Код типа сообщения для расчёта в системе ВЭБ.РФ.
     * ISOTSTypeList - 100506 Код типа сообщения для расчёта в системе ТС совместно с сообщениями типов 666, 103-107.
     * ISOCTCCRTypeList - 100507 Код типа сообщения для расчёта в системе «ЭКПС ЦБ» с контрагентом.
     * SWIFTMXTypeList - 100508 Код типа сообщения SWIFT в формате сообщения ISO 20022.
     */
    public class SyvelioSenderInfo : AUfebsComponent
    {
        public string UIS { get; set; }
        public string SWIFTBIC { get; set; }
        /// <summary>
        /// Each list holds only the type-number attributes of its repeated element. An element
        /// without the attribute adds a null entry.
        /// </summary>
        public List<string> SWIFTTypeList { get; set; } = new List<string>();
        public List<string> TSLCTypeList { get; set; } = new List<string>();
        public List<string> ISOTypeList { get; set; } = new List<string>();
        public List<string> ISOTSTypeList { get; set; } = new List<string>();
        public List<string> ISOCTCCRTypeList { get; set; } = new List<string>();
        public List<string> SWIFTMXTypeList { get; set; } = new List<string>();
        /// <summary>
        /// The tag name is SYVELIOSenderInfo and must match the name checked in
        /// ESExchangeInfoSerializer.
        /// </summary>
        public SyvelioSenderInfo() : base("SYVELIOSenderInfo") { }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SyvelioSenderInfoSerializer(this);
        }
    }
}
