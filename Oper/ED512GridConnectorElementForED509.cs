using syvelio.Ufebs;
using beltatra.Common.Tools;
using System;
using System.Collections.Generic;
using System.Text;

namespace beltatra.Oper
{
    /// <summary>
    /// Element of the ED509 grid: one participant, or the "any" choice, with its allowed ISO types.
    /// </summary>
    internal class ED512GridConnectorElementForED509 : AED512GridConnectorElement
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
        public List<IsoTsTypeList> ISOTypeList { get; set; } = new List<IsoTsTypeList>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public ED512GridConnectorElementForED509()
        {
            // The marker gives a new element an "any types" list until the selection assigns real
            // types.
            makeAllTypesList();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="uis">UIS участника</param>
        /// <param name="swift_bic">SWIFT BIC участника</param>
        public ED512GridConnectorElementForED509(String uis, String swift_bic)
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
        public ED512GridConnectorElementForED509(ItemInfo574 data, String swift_bic)
        {
            UIS = data.UIS;
            SWIFTBIC = swift_bic;
            // The BIC is passed separately so one directory record can give one element per BIC.
            makeAllTypesList();
        }

        /// <summary>
        /// Сформировать элемент для отоброжения "любые"
        /// </summary>
        public override void makeAny()
        {
            this.UIS = "9999999999";
            this.SWIFTBIC = null;
            // Clearing before adding keeps exactly one marker in the list.
            this.ISOTypeList.Clear();
            makeAllTypesList();
        }

        /// <summary>
        /// Сформировать данные из записи в БД SWIFT-BIC
        /// </summary>
        /// <param name="data">Запись из БД SWIFT-BIC</param>
        public override void readFrom(ItemInfo574 data)
        {
            this.UIS = data.UIS;
            // Only the identity changes; the existing type list stays as it was.
            this.SWIFTBIC = data.SWIFTBIC;
        }

        private void makeAllTypesList()
        {
            IsoTsTypeList ctar_type = new IsoTsTypeList();
            ctar_type.ISOTypeNo = "999999999999999";
            this.ISOTypeList.Add(ctar_type);
        }

        /// <summary>
        /// Получить строку со списком ISO типов через разделитель ';'.
        /// </summary>
        /// <returns>Строка со списком ISO типов через разделитель ';'</returns>
        public String getISOTypes()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in this.ISOTypeList)
            {
                // The marker is shown as the "any types" text; other numbers are listed with "; "
                // after each.
                if (item.ISOTypeNo == "999999999999999")
                {
                    sb.Append(Properties.Resources.operAnyTypes);
                }
                else
                {
                    sb.Append(item.ISOTypeNo + "; ");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Строковое представление компонента
        /// </summary>
        /// <returns>"UIS - SWIFT_BIC" или UIS - если swift_bic NULL</returns>
        public override String ToString()
        {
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
            // Null and empty BIC give the same bare-UIS key.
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
