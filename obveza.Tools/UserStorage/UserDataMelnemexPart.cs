/*
 * Serialisable role part of a user account, stored in its own file and keyed by the same
 * upper-cased nick as the name record. It adds a role and an optional PIN-prompt flag, and both
 * feed the hashed data used for integrity checks.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace obveza.Tools.UserStorage
{
    [XmlType("Record")]
    public class UserDataMelnemexPart : AUserRecord
    {                
        /// <summary>
        /// Именной идентификатор записи в верхнем регистре. Атрибут элемента Record.
        /// </summary>
        [XmlAttribute("NICK")]
        public string Nick { get; set; }

        /// <summary>
        /// Роль пользователя программного комплекса. Атрибут элемента Record. 
        /// </summary>
        [XmlAttribute("ROLE")]
        public UserRole Role { get; set; }
      
        [XmlAttribute("ASKPIN")]
        public string AskPinString { get; set; }

        [XmlIgnore]
        public bool AskPin 
        {
            // The flag is true only when the attribute holds bool.TrueString, "True". Setting it
            // false clears the attribute to null, so the attribute is left out when the record is
            // written.
            get => true.ToString().Equals(this.AskPinString);
            set
            {
                if (value) AskPinString = true.ToString();
                else AskPinString = null;
            }
        }

        internal override string Key => Nick.ToUpper();
        /// <summary>
        /// Records are written ordered by the nick as stored, not by a number.
        /// </summary>
        internal override string SortKey => Nick;

        protected override string HashedData => $"{Nick.ToUpper()}\0{Role}\0{AskPin}\0{LastChange}\0{Modifier?.ToUpper()}";

        protected override void ReadXml(XmlReader recordXmlReader)
        {
            base.ReadXml(recordXmlReader);

            this.Nick = recordXmlReader.GetAttribute("NICK") ?? string.Empty;
            // A missing ROLE attribute becomes Unknown; a name that is not a UserRole member makes
            // Enum.Parse throw.
            this.Role = (UserRole)Enum.Parse(typeof(UserRole), recordXmlReader.GetAttribute("ROLE") ?? UserRole.Unknown.ToString());
            this.AskPinString = recordXmlReader.GetAttribute("ASKPIN");
        }
    }
}
