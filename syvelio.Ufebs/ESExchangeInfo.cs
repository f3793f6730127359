using System.Collections.Generic;
using obveza.Ufebs;

namespace syvelio.Ufebs
{
    /* Информация об ЭС
     * ServicesCode - Код услуги для обмена ЭС 	Поддерживаемая участником обмена услуга ПС при обмене ЭС.
     * BeginDate - Дата начала использования услуги Для услуги приема и/или передачи сообщения дата, когда участник начал принимать и/или  отправлять такие сообщения в соответствии с данной услугой.
     * EndDate - Дата окончания использования услуги Для услуги приема и/или передачи сообщения дата, когда участник прекратил принимать и/или отправлять такие сообщения в соответствии с данной услугой.
     * ESSize - Размер ЭС 	Размер файла - вложения электронного сообщения в байтах. 	Числовое >0, ограничение на длину не предусмотрено.
     * ARMNo - Номер АРМ КИС 	 	Минимальная допустимая длина – 1, максимальная – 20.

     * SYVELIOSenderInfo
     */
    public class ESExchangeInfo : AUfebsComponent
    {
        /// <summary>
        /// All values are kept as raw strings, so dates and sizes are not checked or parsed here.
        /// </summary>
        public string ServicesCode { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public string ESSize { get; set; }
        public string ARMNo { get; set; }

        /// <summary>
        /// Sender entries nested under this exchange record. Each one is loaded and saved through
        /// its own serializer.
        /// </summary>
        public List<SyvelioSenderInfo> SYVELIOSenderInfo { get; set; } = new List<SyvelioSenderInfo>();

        /// <summary>
        /// The tag name must stay "ESExchangeInfo" to match SyvelioCustomerInfoSerializer.readElement.
        /// </summary>
        public ESExchangeInfo() : base("ESExchangeInfo") { }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new ESExchangeInfoSerializer(this);
        }
    }
    
}
