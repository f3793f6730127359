using System.Xml;
using System.Xml.Serialization;

namespace obveza.Tools.UserStorage
{
    /// <summary>
    /// Описывает данные учётной записи пользователя.
    /// Данный класс обеспечивает возможность расчёта хэша для учётной записи.
    /// </summary>
    [XmlType("Record")]
    public class UserData:AUserRecord
    {
        /// <summary>
        /// Именной идентификатор. Атрибут элемента Record.
        /// </summary>
        [XmlAttribute("NICK")]
        public string Nick { get; set; }

        /// <summary>
        /// Порядковый номер, назначаемый запись при создании. Атрибут элемента Record. Должен быть уникален.
        /// </summary>
        [XmlAttribute("RECID")]
        public int RecId { get; set; }
        
        /// <summary>
        /// Полное имя. Атрибут элемента Record.
        /// </summary>
        [XmlAttribute("FULLNAME")]
        public string FullName { get; set; }

        /// <summary>
        /// Key is the upper-cased nick; the dictionary relies on it to make names case-insensitive.
        /// </summary>
        internal override string Key => Nick.ToUpper();
        internal override string SortKey => RecId.ToString();

        /// <summary>
        /// Full name is hashed with its case kept here, unlike the legacy record; changing this
        /// breaks existing hashes.
        /// </summary>
        protected override string HashedData => $"{Nick.ToUpper()}\0{FullName}\0{LastChange}\0{Modifier?.ToUpper()}";


        protected override void ReadXml(XmlReader recordXmlReader)
        {
            base.ReadXml(recordXmlReader);

            Nick = recordXmlReader.GetAttribute("NICK")??string.Empty;
            FullName = recordXmlReader.GetAttribute("FULLNAME")??string.Empty;
        }
    }
}
