/*
 * Abstract holder of the basic details of one message type: its kind, name, description, number,
 * date, author and two receivers. The default constructor takes name and description from
 * BaseDocType for the Unknown kind and sets every other string to empty. The second constructor
 * takes all values except the receivers. The third copies another instance field by field.
 */
using obveza.Ufebs.Enums;

namespace obveza.Ufebs
{
    /// <summary>
    ///     Класс, который содержит базовую информацию об определённом типе документа
    /// </summary>
    public abstract class BaseDocInfo
    {
        public DocTypes docType { get; set; }
        public string strName { get; set; }
        public string strDesc { get; set; }
        public string strNumber { get; set; }
        public string strDate { get; set; }

        public string strAuthor { get; set; }
        public string strReceiver { get; set; }
        public string strActualReceiver { get; set; }


        protected BaseDocInfo()
        {
            docType = DocTypes.Unknown;
            // Name and description come from whatever BaseDocType returns for Unknown, so they are
            // not simply empty strings like the other fields.
            strName = BaseDocType.GetDocumentName(docType);
            strDesc = BaseDocType.GetDocumentDescription(docType);
            strNumber = string.Empty;
            strDate = string.Empty;
            strAuthor = string.Empty;
            strReceiver = string.Empty;
            strActualReceiver = string.Empty;
        }

        /// <param name="type">Тип ЭС</param>
        /// <param name="name">Имя ЭС</param>
        /// <param name="desc">Описание ЭС</param>
        /// <param name="number">Номер ЭС</param>
        /// <param name="date">Дата ЭС</param>
        /// <param name="auth">Идентификатор автора</param>
        protected BaseDocInfo(DocTypes type, string name, string desc, string number, string date, string auth)
        {
            docType = type;
            strName = name;
            strDesc = desc;
            strNumber = number;
            strDate = date;
            strAuthor = auth;
            // Receivers are not parameters of this constructor, so both start empty and must be
            // assigned afterwards if needed.
            strReceiver = string.Empty;
            strActualReceiver = string.Empty;
        }

        protected BaseDocInfo(BaseDocInfo di)
        {
            // Strings are shared with di rather than duplicated, which is harmless because strings
            // are immutable; a null di throws before any field is set.
            docType = di.docType;
            strName = di.strName;
            strDesc = di.strDesc;
            strNumber = di.strNumber;
            strDate = di.strDate;
            strAuthor = di.strAuthor;
            strReceiver = di.strReceiver;
            strActualReceiver = di.strActualReceiver;
        }
    }
}
