/*
 * Base for user records stored as XML attributes with modifier, timestamp and integrity hash.
 * SetModified stamps the current local time and modifier, then stores a Base64 hash of the
 * subclass's HashedData. CheckIntegrity recomputes the hash and compares. CheckXmlIntegrity runs
 * ReadXml on a fresh T and checks it in one step.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace obveza.Tools.UserStorage
{
    public abstract class AUserRecord
    {
        /// <summary>
        /// Four-digit year, month and day, a colon, then 24-hour hours, minutes and seconds.
        /// </summary>
        public const string TIMESTAMP_FORMAT = "yyyyMMdd:HHmmss";

        [XmlAttribute("MODIFIER")]
        public String Modifier { get; set; }

        [XmlAttribute("LASTCHANGE")]
        public String LastChange { get; set; }

        [XmlAttribute("HASH")]
        public String Hash { get; set; }

        /// <summary>
        /// Throws if LastChange is null or not in TIMESTAMP_FORMAT.
        /// </summary>
        public DateTime LastChangeDateTime => DateTime.ParseExact(LastChange, TIMESTAMP_FORMAT, null);

        internal abstract String Key { get; }
        internal abstract String SortKey { get; }

        protected abstract String HashedData { get; }

        protected virtual void ReadXml(XmlReader recordXmlReader)
        {
            // Missing attributes get defaults: the earliest DateTime in TIMESTAMP_FORMAT and empty
            // strings.
            LastChange = recordXmlReader.GetAttribute("LASTCHANGE") ?? "00010101:000000";
            Modifier = recordXmlReader.GetAttribute("MODIFIER") ?? string.Empty;
            Hash = recordXmlReader.GetAttribute("HASH") ?? string.Empty;
        }

        public static bool IsUserRecordElement(XmlReader reader)
        {
            // GetAttribute reads from the current node, so callers position the reader on a Record
            // element before reading.
            return reader.NodeType == XmlNodeType.Element && reader.LocalName == "Record";
        }

        public static bool CheckXmlIntegrity<T> (XmlReader reader) where T : AUserRecord, new()
        {
            var record = new T();
            // Reads only what ReadXml reads; subclasses add their own attributes by overriding it.
            record.ReadXml(reader);
            return record.CheckIntegrity();
        }
       
        public void SetModified(String modifierName)
        {
            LastChange = DateTime.Now.ToString(TIMESTAMP_FORMAT);
            Modifier = modifierName;
            // The hash is computed last, after the new timestamp and modifier are set.
            Hash = CalcHash();
        }

        public Boolean CheckIntegrity()
        {
            return CalcHash().Equals(Hash);
        }

        private string CalcHash()
        {
            // HashedData is encoded as UTF-8, hashed, and the result is Base64-encoded for the
            // HASH attribute.
            return Convert.ToBase64String(Sign.HashProxy.HashMem(System.Text.Encoding.UTF8.GetBytes(HashedData)));
        }
    }
}
