using beltatra.Common.Tools;

namespace beltatra.Oper
{
    /// <summary>
    /// Создатель элементов не выбранных участников ED512 для ED509
    /// </summary>
    internal class ED512GridConnectorElementForED509Maker : AED512GridConnectorElementMaker
    {
        /// <summary>
        /// Сформировать новый элемент
        /// </summary>
        /// <returns>Необработанный объект элемента списка</returns>
        public override AED512GridConnectorElement makeElement()
        {
            return new ED512GridConnectorElementForED509();
        }

        /// <summary>
        /// Сформировать новый элемент
        /// </summary>
        /// <param name="uis">UIS-SWIFT_BIC выбранного участника</param>
        /// <returns>Необработанный объект элемента списка</returns>
        public override AED512GridConnectorElement makeElement(string uis)
        {
            // Splitting drops empty pieces, so "UIS - BIC" yields exactly two parts. A BIC or UIS
            // containing any of these characters would split wrongly.
            var splt = uis.Split(new char[] { '-', ' ', ';', '(', ')' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (splt.Length < 2)
            {
                // Only a bare UIS gives one part; an empty or separator-only string gives none and
                // splt[0] throws IndexOutOfRangeException.
                return new ED512GridConnectorElementForED509(splt[0], null);
            }
            else
            {
                return new ED512GridConnectorElementForED509(splt[0], splt[1]);
            }            
        }

        /// <summary>
        /// Сформировать новый элемент
        /// </summary>
        /// <param name="data">Запись из БД SWIFT-БИК (татрификатор банков)</param>
        /// <returns>Необработанный объект элемента списка</returns>
        public override AED512GridConnectorElement makeElement(ItemInfo574 data)
        {
            // Directory records are only turned into elements through the overload that takes the
            // BIC, since one record may carry several.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Сформировать список типов документов
        /// </summary>
        /// <param name="swift_bic">SWIFT_BIC</param>
        /// <param name="data">Запись из БД SWIFT-БИК (татрификатор банков)</param>
        public AED512GridConnectorElement makeElement(string swift_bic, ItemInfo574 data)
        {
            return new ED512GridConnectorElementForED509(data, swift_bic);
        }

        /// <summary>
        /// Сформировать "любые"
        /// </summary>
        /// <returns>Любой выбранный элемент в список</returns>
        public override AED512GridConnectorElement makeAnyElement()
        {
            var resp = new ED512GridConnectorElementForED509();
            // makeAny resets the element to the fixed "any" UIS and a single marker type.
            resp.makeAny();
            return resp;
        }
    }
}
