using syvelio.Ufebs;
using beltatra.Common.Tools;
using System;
using System.Collections.Generic;
using System.Text;

namespace beltatra.Oper
{
    /// <summary>
    /// Элемент элемент не выбранных участников ED512 для ED513
    /// </summary>
    internal class ED512GridConnectorElementForED513 : AED512GridConnectorElement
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
        public List<IsoCtccrTypeList> ISOTypeList { get; set; } = new List<IsoCtccrTypeList>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public ED512GridConnectorElementForED513()
        {
            // The default element starts with the all-types marker, so a blank element reads as
            // "any types" until a real list is assigned.
            makeAllTypesList();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="uis">UIS участника</param>
        /// <param name="swift_bic">SWIFT BIC участника</param>
        public ED512GridConnectorElementForED513(String uis, String swift_bic)
        {
            this.UIS = uis;
            SWIFTBIC = swift_bic;
            // Every constructor appends the marker, so a constructed element never has an empty
            // type list.
            makeAllTypesList();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data">Запись из БД SWIFT-BIC</param>
        /// <param name="swift_bic">SWIFT BIC участника</param>
        public ED512GridConnectorElementForED513(ItemInfo574 data, String swift_bic)
        {
            UIS = data.UIS;
            SWIFTBIC = swift_bic;
            // The BIC comes from the argument, not from data.SWIFTBIC, because one directory
            // record can yield one element per BIC.
            makeAllTypesList();
        }

        /// <summary>
        /// Сформировать элемент для отоброжения "любые"
        /// </summary>
        public override void makeAny()
        {
            // The "any" element is keyed by this fixed UIS with no BIC, so its key is the bare UIS
            // "9999999999".
            this.UIS = "9999999999";
            this.SWIFTBIC = null;
            // Clearing first leaves exactly one marker entry; without it, makeAllTypesList would
            // add a second marker after the constructor's.
            this.ISOTypeList.Clear();
            makeAllTypesList();
        }

        /// <summary>
        /// Сформировать данные из записи в БД SWIFT-BIC
        /// </summary>
        /// <param name="data">Запись из БД SWIFT-BIC</param>
        public override void readFrom(ItemInfo574 data)
        {
            // Only the identity is replaced; the type list keeps whatever it held, including the
            // marker.
            this.UIS = data.UIS;
            this.SWIFTBIC = data.SWIFTBIC;
        }

        /// <summary>
        /// The marker type number stands for "all message types"; getISOTypes shows it as the
        /// localized "any types" text.
        /// </summary>
        private void makeAllTypesList()
        {
            IsoCtccrTypeList ctar_type = new IsoCtccrTypeList();
            ctar_type.ISOTypeNo = "999999999999999";
            this.ISOTypeList.Add(ctar_type);
        }

        /// <summary>
        /// Получить строку со списком ISO типов через разделитель ';'
        /// </summary>
        /// <returns>Строка со списком ISO типов через разделитель ';'</returns>
        public String getISOTypes()
        {
            StringBuilder sb = new StringBuilder();
            foreach (IsoCtccrTypeList item in this.ISOTypeList)
            {
                // A list holding the marker plus real types prints both, the "any" text followed
                // by the numbers.
                if (item.ISOTypeNo == "999999999999999")
                {
                    sb.Append(Properties.Resources.operAnyTypes);
                }
                else
                {
                    // Each type gets a trailing "; ", so two types give "a; b; " with the
                    // separator kept after the last one.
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
            // Null and empty BIC both give the bare UIS, so an element with no BIC and one with an
            // empty BIC share one key.
            if (String.IsNullOrEmpty(swift_bic))
            {
                return uis;
            }
            else
            {
                // With a BIC the key is "UIS - BIC"; the maker's Split on '-' and ' ' turns this
                // text back into the two parts.
                return uis + " - " + swift_bic;
            }
        }
    }
}
