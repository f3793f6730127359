/*
 * Builds the serialisation hierarchy for messages in the namespace bound to the "ed" prefix.
 * EDRefID writes and reads one reference element whose name is configurable. ED adds the signature
 * value in the "dsig" namespace. Esid wraps both in an element named after edType and calls the
 * hooks readAttributes, writeAttributes, readElement, writeElements and clear, which subclasses
 * fill in. Every Load here expects the reader to stand on the start element it handles, throws
 * ESerializerException otherwise, and returns this.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
    /// <summary>
    ///     Класс, реализующий сериализацию/десериализацию ЭС, содержащего стандартную ссылку на ЭС
    /// </summary>
    public class EDRefID : ISerialize
    {
        public virtual void Save(BaseEDSerializer sr)
        {
            // No prefix is given, so the writer uses whichever prefix is bound to the "ed"
            // namespace in scope.
            sr.Writer.WriteStartElement(elementName, sr.NSMan.LookupNamespace("ed"));

            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);

            // EDReceiver is optional: a null value writes no attribute, and Load reads a missing
            // attribute back as null, so the value round-trips.
            if (EDReceiver != null)
                sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);

            sr.Writer.WriteEndElement();
        }

        public virtual object Load(BaseEDSerializer sr)
        {
            // The reader must already be on the start element with the expected name and
            // namespace; anything else throws instead of searching forward.
            if (sr.Reader.NodeType == XmlNodeType.Element && sr.Reader.LocalName == elementName &&
                sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
            {
                EDNo = sr.Reader.GetAttribute("EDNo");
                EDDate = sr.Reader.GetAttribute("EDDate");
                EDAuthor = sr.Reader.GetAttribute("EDAuthor");
                EDReceiver = sr.Reader.GetAttribute("EDReceiver");
            }
            else
            {
                throw new ESerializerException(elementName);
            }

            // Skips any content up to the closing tag so the reader is left on it; an empty
            // element has no closing tag, so nothing is read.
            if (!sr.Reader.IsEmptyElement)
                while (sr.Reader.Read())
                    if (sr.Reader.NodeType == XmlNodeType.EndElement && sr.Reader.LocalName == elementName &&
                        sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
                        break;
            return this;
        }

        /// <summary>
        ///     Создать полную копию объекта (в том числе и производных классов). Только копия полей.
        /// </summary>
        /// <returns>Объект типа EDRefID</returns>
        public object Clone()
        {
            // MemberwiseClone already copies every field, including fields added by subclasses, so
            // the assignments below repeat that work. Reference fields such as ZK in ED remain
            // shared with the original.
            EDRefID ed = (EDRefID)MemberwiseClone();

            ed.EDNo = EDNo;
            ed.EDDate = EDDate;
            ed.EDAuthor = EDAuthor;
            ed.EDReceiver = EDReceiver;
            ed.elementName = elementName;

            return ed;
        }

        public string EDNo { get; set; }
        public string EDDate { get; set; }
        public string EDAuthor { get; set; }
        public string EDReceiver { get; set; }

        public EDRefID()
        {
        }

        /// <summary>
        /// Name of the element this instance reads and writes; InitialED replaces it in its
        /// constructor.
        /// </summary>
        protected string elementName = "EDRefID";

        public EDRefID(string pElementName)
        {
            elementName = pElementName;
        }
    }

    /// <summary>
    ///     Базовый класс, унаследованный от EDRefID, который включает в себя электронную подпись
    /// </summary>
    public class ED : EDRefID
    {
        public override void Save(BaseEDSerializer sr)
        {
            // Writes only the signature, with no wrapper element or reference attributes, so it
            // must be called inside an element that is already open, as Esid does; a null ZK
            // writes nothing.
            if (ZK != null)
            {
                sr.Writer.WriteStartElement("dsig", "SigValue", sr.NSMan.LookupNamespace("dsig"));
                sr.Writer.WriteBase64(ZK, 0, ZK.Length);
                sr.Writer.WriteEndElement();
            }
        }

        public override object Load(BaseEDSerializer sr)
        {
            if (sr.Reader.NodeType == XmlNodeType.Element && sr.Reader.LocalName == "SigValue" &&
                sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("dsig"))
            {
                // ReadString gathers the element's text; text that is not valid Base64 makes
                // FromBase64String throw FormatException.
                string strZK = sr.Reader.ReadString();
                ZK = Convert.FromBase64String(strZK);
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            return this;
        }

        /// <summary>
        /// Decodes the Base64 text to bytes and lets GetStreamEncoding choose an encoding from the
        /// XML declaration in those bytes, using UTF-8 when none is declared or it cannot be read.
        /// It then decodes the whole buffer; ToArray returns every byte regardless of the stream
        /// position.
        /// </summary>
        public static string FromBase64ToString(string str)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(Convert.FromBase64String(str));
            System.Text.Encoding encoding = BaseDocInquirer.GetStreamEncoding(ms);
            return encoding.GetString(ms.ToArray());
        }

        /// <summary>
        /// Message kind; Esid derives its element name from it through BaseDocType.GetTypeName, so
        /// it must be set before Save or Load.
        /// </summary>
        public DocTypes edType { get; set; }

        /// <summary>
        ///     Электронная подпись поставщика
        /// </summary>
        public byte[] ZK { get; set; }
    }

    /// <summary>
    ///     Класс, унаследованный от ED, имеющий базовый набор реквизитов для ЭС, которые, так или иначе, входят в состав
    ///     PAYMENT (платёжных поручений)
    /// </summary>
    public class Esid : ED
    {
        /// <summary>
        /// Prefix of the message namespace in the serializer's table.
        /// </summary>
        protected const string EsidNameSpaceAbbrev = "ed";

        public override void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", BaseDocType.GetTypeName(edType), sr.NSMan.LookupNamespace("ed"));

            // Order matters: XmlWriter accepts attributes only before any child content, so
            // attributes come first, then the signature, then the subclass elements.
            writeAttributes(sr);
            base.Save(sr);
            writeElements(sr);

            sr.Writer.WriteEndElement();
        }

        public override object Load(BaseEDSerializer sr)
        {
            // Unlike EDRefID.Load, only the local name is compared here, not the namespace.
            if (sr.Reader.NodeType == XmlNodeType.Element && sr.Reader.LocalName == BaseDocType.GetTypeName(edType))
                readAttributes(sr);
            else
                throw new ESerializerException(edType.ToString());

            // clear runs after the attributes are read and before any child is parsed, including
            // for an empty element, so a reused instance such as Packet starts with no leftover
            // items.
            clear();

            if (sr.Reader.IsEmptyElement) return this;

            while (sr.Reader.Read())
            {
                if (sr.Reader.NodeType == XmlNodeType.Element)
                {
                    // After the signature is consumed, readElement is still called for the same
                    // step, so overrides see the reader wherever ED.Load left it and should check
                    // the node they are on.
                    if (sr.Reader.LocalName == "SigValue" && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("dsig"))
                        base.Load(sr);
                    readElement(sr);
                }

                // Stops on this message's closing tag, leaving the reader there for the caller.
                if (sr.Reader.NodeType == XmlNodeType.EndElement && sr.Reader.LocalName == BaseDocType.GetTypeName(edType))
                {
                    break;
                }
            }

            return this;
        }

        /// <summary>
        /// Hook run once per Load to reset per-message collections; does nothing by default.
        /// </summary>
        protected virtual void clear()
        {
        }

        protected virtual void readAttributes(BaseEDSerializer sr)
        {
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
        }

        protected virtual void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
        }

        /// <summary>
        /// Hook run for each child element start, with the reader on that element; the override
        /// decides what to read.
        /// </summary>
        protected virtual void readElement(BaseEDSerializer sr)
        {
        }

        protected virtual void writeElements(BaseEDSerializer sr)
        {
        }
    }

    /// <summary>
    ///     Класс, унаследованный от Esid, который включает в себя набор ED
    /// </summary>
    public class Packet : Esid
    {
        /// <summary>
        /// Empties Items so that a second Load on the same object does not append to items from the
        /// first.
        /// </summary>
        protected override void clear()
        {
            Items.Clear();
        }

        public List<ED> Items { get; set; } = new List<ED>();
    }
}
