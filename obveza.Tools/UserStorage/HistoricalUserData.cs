using System.Xml;
using System.Xml.Serialization;

namespace obveza.Tools.UserStorage
{
    /// <summary>
    /// Описывает данные учётной записи пользователя.
    /// Данный класс обеспечивает возможность расчёта хэша для учётной записи.
    /// </summary>
    [XmlType("Record")]
    public class HistoricalUserData:AUserRecord
    {
        /// <summary>
        /// Именной идентификатор. Атрибут элемента Record.
        /// </summary>
        [XmlAttribute("NICKNAME")]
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
        /// Роль пользователя. Атрибут элемента Record.
        /// </summary>
        [XmlAttribute("ROLE")]
        public int Role { get; set; }

        /// <summary>
        /// Нагрузочный атрибут последнего модификатора записи учётной записи. Атрибут элемента Record. 
        /// </summary>
        [XmlAttribute("USERNAME")]
        public string HistoricalModifierUsername { get; set; }

        /// <summary>
        /// У старых версий ПО последнее время доступа в программу пользователя записывается в атрибут учётной записи, 
        /// но не в той записи где находится пользователь, а в той записи, под которой пользователь работал. 
        /// Записано в атрибут элемента Record. 
        /// </summary>
        [XmlAttribute("LASTACCESS")]
        public string HistoricalLastAccess { get; set; }

        /// <summary>
        /// The key is the upper-cased nick, so nicks differing only in case collide; a null Nick
        /// throws here.
        /// </summary>
        internal override string Key => Nick.ToUpper();
        internal override string SortKey => RecId.ToString();

        protected override string HashedData
        {
            get 
            { 
                // Last access is folded into the hash only when present, so records without it
                // keep the same hashed form; changing either layout invalidates stored hashes.
                return string.IsNullOrEmpty(HistoricalLastAccess)
                    ? $"{Nick?.ToUpper()}\0{FullName?.ToUpper()}\0{Role}\0{LastChange}\0{HistoricalModifierUsername?.ToUpper()}"
                    : $"{Nick?.ToUpper()}\0{FullName?.ToUpper()}\0{Role}\0{LastChange}\0{HistoricalLastAccess}\0{HistoricalModifierUsername?.ToUpper()}";
            }
        }

        protected override void ReadXml(XmlReader recordXmlReader)
        {
            base.ReadXml(recordXmlReader);

            // Missing attributes become empty strings rather than null, so Key and the hash never
            // see null after a read.
            Nick = recordXmlReader.GetAttribute("NICKNAME")??string.Empty;
            FullName = recordXmlReader.GetAttribute("FULLNAME")??string.Empty;
            Role = int.TryParse(recordXmlReader.GetAttribute("ROLE"), out var role) ? role : 0;
            HistoricalModifierUsername = recordXmlReader.GetAttribute("USERNAME")??string.Empty;
            HistoricalLastAccess = recordXmlReader.GetAttribute("LASTACCESS")??string.Empty;
        }
    }
}
