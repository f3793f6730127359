using syvelio.Ufebs;
using beltatra.Common.Tools;
using System;

namespace beltatra.Oper
{
    /// <summary>
    /// Элемент элемент не выбранных участников ED512 для ED514
    /// </summary>
    internal class ED512GridConnectorElementForED514 : AED512GridConnectorElement
    {
        /// <summary>
        /// UIS участника
        /// </summary>
        public override String UIS { get; protected set; }
        /// <summary>
        /// SWIFT BIC участника
        /// </summary>
        public String SWIFTBIC { get; protected set; }
        /// <summary>
        /// Список ISO типов участника
        /// </summary>
        public SwiftMxTypeList SwiftMxTypeList { get; set; } = new SwiftMxTypeList { SWIFTMXTypeNo = "999999999999999" };

        /// <summary>
        /// Конструктор
        /// </summary>
        public ED512GridConnectorElementForED514()
        {
            makeAllTypesList();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="uis">UIS участника</param>
        /// <param name="swift_bic">SWIFT BIC участника</param>
        public ED512GridConnectorElementForED514(String uis, String swift_bic)
        {
            this.UIS = uis;
            SWIFTBIC = swift_bic;
            makeAllTypesList();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data">Запись из БД SWIFT-BIC</param>
        /// <param name="swift_bic">SWIFT BIC участника</param>
        public ED512GridConnectorElementForED514(ItemInfo574 data, String swift_bic)
        {
            UIS = data.UIS;
            SWIFTBIC = swift_bic;
            makeAllTypesList();
        }

        /// <summary>
        /// Сформировать элемент для отоброжения "любые"
        /// </summary>
        public override void makeAny()
        {
            this.UIS = "9999999999";
            // Unlike the ED509 and ED513 elements, "any" here carries a BIC, so its key is
            // "9999999999 - ZZZZRUZZZZZ", not the bare UIS.
            this.SWIFTBIC = "ZZZZRUZZZZZ";
            makeAllTypesList();
        }

        /// <summary>
        /// Сформировать данные из записи в БД SWIFT-BIC
        /// </summary>
        /// <param name="data">Запись из БД SWIFT-BIC</param>
        public override void readFrom(ItemInfo574 data)
        {
            this.UIS = data.UIS;
            this.SWIFTBIC = data.SWIFTBIC;
        }

        private void makeAllTypesList()
        {
            SwiftMxTypeList ctar_type = new SwiftMxTypeList();
            ctar_type.SWIFTMXTypeNo = "999999999999999";
            // The single type entry is replaced rather than appended, so repeated calls leave one
            // marker.
            this.SwiftMxTypeList = ctar_type;
        }

        /// <summary>
        /// Получить строку со списком ISO типов через разделитель ';'
        /// </summary>
        /// <returns>Строка со списком ISO типов через разделитель ';'</returns>
        public String getSwiftMxTypes()
        {
            // The text is the same whatever SwiftMxTypeList holds, even after a selection assigns
            // a real type.
            return Properties.Resources.operAnyTypes;

        }

        /// <summary>
        /// Строковое представление компонента
        /// </summary>
        /// <returns>"UIS - SWIFT_BIC" или UIS - если swift_bic NULL</returns>
        public override String ToString()
        {
            // With a BIC the key is "UIS - BIC"; without one, the bare UIS.
            return makeKey(UIS, SWIFTBIC);
        }

        /// <summary>
        /// Сформировать ключ из UIS и SWIFT_BIC
        /// </summary>
        /// <param name="uis">UIS участника</param>
        /// <param name="swift_bic">SWIFT BIC участника</param>
        /// <returns>"UIS - SWIFT_BIC" или UIS - если swift_bic NULL</returns>
        public static String makeKey(String uis, String swift_bic)
        {
            if (String.IsNullOrEmpty(swift_bic))
            {
                return uis;
            }
            else
            {
                return uis + " - " + swift_bic;
            }
        }
    }
}
