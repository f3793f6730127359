using obveza.Ufebs;

namespace syvelio.Ufebs
{
    /* Класс для хранения информации о документах ЭС.
     * Используется для хранения информации о документах 
     * в ED501 EDD201 EDD203 EDD204 
     */
    public class DocInfo : BaseDocInfo
    {
        public InitialED InitialEd { get; set; }

        public DocInfo() : base() { }
        public DocInfo(obveza.Ufebs.Enums.DocTypes type, string name, string desc, string number, string date, string auth)
            : base(type, name, desc, number, date, auth) { }
        /// <summary>
        /// Конструктор для копирования класса
        /// </summary>
        /// <param name="di"></param>
        public DocInfo(BaseDocInfo di) : base(di) { }

        /// <summary>
        /// Builds the document entry from a parsed message. The name and description come from the
        /// type lookup, and the number, date and author are copied from the message header.
        /// </summary>
        public DocInfo(obveza.Ufebs.ED ed)
            : base()
        {
            // docType must be set first, because the name and description lookups below use it.
            docType = ed.edType;
            strName = BaseDocType.GetDocumentName(docType);
            strDesc = BaseDocType.GetDocumentDescription(docType);
            strAuthor = ed.EDAuthor;
            strDate = ed.EDDate;
            strNumber = ed.EDNo;
        }
    }

}
