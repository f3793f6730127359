using beltatra.Common.Tools;

namespace beltatra.Oper
{
    /// <summary>
    /// Создатель элементов не выбранных участников ED512 для ED514
    /// </summary>
    internal class ED512GridConnectorElementForED514Maker : AED512GridConnectorElementMaker
    {
        /// <summary>
        /// Сформировать новый элемент
        /// </summary>
        /// <returns>Необработанный объект элемента списка</returns>
        public override AED512GridConnectorElement makeElement()
        {
            return new ED512GridConnectorElementForED514();
        }

        /// <summary>
        /// Сформировать новый элемент
        /// </summary>
        /// <param name="uis">UIS-SWIFT_BIC выбранного участника</param>
        /// <returns>Необработанный объект элемента списка</returns>
        public override AED512GridConnectorElement makeElement(string uis)
        {
            // "UIS - BIC" splits into two parts; a bare UIS gives one. An empty string gives none,
            // and splt[0] then throws.
            var splt = uis.Split(new char[] { '-', ' ', ';', '(', ')' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (splt.Length < 2)
            {
                return new ED512GridConnectorElementForED514(splt[0], null);
            }
            else
            {
                return new ED512GridConnectorElementForED514(splt[0], splt[1]);
            }
        }

        /// <summary>
        /// Сформировать новый элемент
        /// </summary>
        /// <param name="data">Запись из БД SWIFT-БИК (татрификатор банков)</param>
        /// <returns>Необработанный объект элемента списка</returns>
        public override AED512GridConnectorElement makeElement(ItemInfo574 data)
        {
            // Elements come from directory records only through the overload with an explicit BIC.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Сформировать список типов документов
        /// </summary>
        /// <param name="swift_bic">SWIFT_BIC</param>
        /// <param name="data">Запись из БД SWIFT-БИК (татрификатор банков)</param>
        public AED512GridConnectorElement makeElement(string swift_bic, ItemInfo574 data)
        {
            return new ED512GridConnectorElementForED514(data, swift_bic);
        }

        /// <summary>
        /// Сформировать "любые"
        /// </summary>
        /// <returns>Любой выбранный элемент в список</returns>
        public override AED512GridConnectorElement makeAnyElement()
        {
            var resp = new ED512GridConnectorElementForED514();
            // makeAny sets the fixed "any" UIS and BIC and resets the type to the marker.
            resp.makeAny();
            return resp;
        }
    }
}
