/*
 * Maps a SOAP 1.2 envelope to objects and back: a header made of property blocks and a body
 * holding signed or raw content. SoapEnvelope.Save checks which parts are set, then writes
 * env:Envelope and env:Header, asks each present block (MessageInfo13, AcknowledgementInfo13,
 * SequenceInfo13, DocInfo13) to write itself, and finally writes env:Body from exactly one body
 * source. SoapEnvelope.Read walks the reader, picks up the declared encoding, and gives each
 * header element in the props or props13 namespace to a new block object. Each block's Load
 * consumes input up to its own end tag. The body is either loaded into a SigEnvelope or copied as
 * XML into a caller-supplied stream. Every namespace URI is looked up in
 * BaseEDSerializer.NSManager.
 */
using obveza.Ufebs.Serialization;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace obveza.Ufebs.Envelope
{
    /// <summary>
    /// Класс для работы с информацией о сообщении (файле).
    /// RU: MessageInfo 1.3 -- согласно октябрьской редакции UFEBS 1.3
    /// </summary>
    public class MessageInfo13
    {
        /// <summary>
        /// MessageType and Priority are always written by Save, so an object that was never loaded
        /// emits the text "-1" for both.
        /// </summary>
        public string MessageType { get; set; } = "-1";
        public string Priority { get; set; } = "-1";

        /// <summary>
        /// Hides the backing field of AckRequest in the debugger. A null value means the element is
        /// omitted on save.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<bool> ackRequest = null;	// AckRequest для УФЭБС 1.4.2 и вышее

        /// <summary>
        /// While null, Save writes no To elements. Load creates the list on the first To element it
        /// reads.
        /// </summary>
        public List<string> To { get; set; } = null;

        public string To_asString {
            get
            {
                // Joins the recipients with "; " and then trims trailing ';' and ' ' characters.
                // For example, ["A","B"] becomes "A; B; " and then "A; B". A null or empty list
                // gives "".
                StringBuilder sb = new StringBuilder(string.Empty);
                if(To != null)
                    foreach (string to in To)
                        sb.Append(to + "; ");
                return sb.ToString().TrimEnd("; ".ToCharArray());
            }
        }

        public List<string> To_fromString(string strTo)
        {
            // To is replaced even for null or empty input, becoming an empty list rather than
            // null.
            To = new List<string>();
            if (!string.IsNullOrEmpty(strTo))
            {
                // Splits on ';', ',' and space and drops empty pieces. For example, "A; B,C" gives
                // ["A","B","C"]. The returned list is the same instance now held in To.
                string[] arrTo = strTo.Split(";, ".ToCharArray(),
                    System.StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in arrTo)
                    To.Add(item.Trim());
            }
            return To;
        }

        public string From { get; set; }

        public string MessageID { get; set; }

        public string AppMessageID { get; set; }      //ID первого сообщения протокола ФЭП(если прокладывается параллельный вариант системы)

        /// <summary>
        /// Разработан для именования файла в устаревшем интерфейсе (файловом обмене). 
        /// В документе ED 1.3 этот атрибут не описан.
        /// Значение если установлено равно значению атрибуту EDReceiver и это файл XSL.
        /// </summary>
        public string LegacyTransportFileName { get; set; }    //12 MessageInfo устаревший аттрибут
        
        public string CreateTime { get; set; }

        public string SendTime { get; set; }
        
        public string ReceiveTime { get; set; }

        public string AcceptTime { get; set; }

        public string CorrelationMessageID { get; set; }
		
        public bool? AckRequest {
            get { return this.ackRequest; }
            set { this.ackRequest = value; }
        }

        public string ReceivedOnExternalMedium { get; set; } = null;

        
        public string PDI { get; set; } = null;

        internal void Save(XmlWriter xw)
        {
            // The block is always written in the props13 namespace, even if it was loaded from the
            // v1.2 props namespace. Child elements use the "props" prefix with a null namespace,
            // so the prefix resolves to this element's URI.
            xw.WriteStartElement("props", "MessageInfo", BaseEDSerializer.NSManager.LookupNamespace("props13"));
            if (this.To != null)
                foreach (string rec in this.To)
                    xw.WriteElementString("props", "To", null, rec);
            // From and MessageID are always emitted, even when null. Every other optional element
            // is skipped when null.
            xw.WriteElementString("props", "From", null, this.From);
            if (this.AppMessageID != null)
                xw.WriteElementString("props", "AppMessageID", null, this.AppMessageID);
            xw.WriteElementString("props", "MessageID", null, this.MessageID);
            if (this.CorrelationMessageID != null)
                xw.WriteElementString("props", "CorrelationMessageID", null, this.CorrelationMessageID);
            xw.WriteElementString("props", "MessageType", null, this.MessageType.ToString());
            xw.WriteElementString("props", "Priority", null, this.Priority.ToString());
            if (LegacyTransportFileName != null)
                xw.WriteElementString("props", "LegacyTransportFileName", null,
                    this.LegacyTransportFileName.ToString());
            if (this.CreateTime != null)
                xw.WriteElementString("props", "CreateTime", null, this.CreateTime.ToString());
            if (this.SendTime != null)
                xw.WriteElementString("props", "SendTime", null, this.SendTime.ToString());
            if (this.ReceiveTime != null)
                xw.WriteElementString("props", "ReceiveTime", null, this.ReceiveTime.ToString());
            if (this.AcceptTime != null)
                xw.WriteElementString("props", "AcceptTime", null, this.AcceptTime.ToString());
            // bool.ToString gives "True" or "False". Lowering it gives the XML boolean forms
            // "true" and "false".
            if (this.AckRequest != null)
                xw.WriteElementString("props", "AckRequest", null, this.AckRequest.ToString().ToLower());
            if (this.ReceivedOnExternalMedium != null)
                xw.WriteElementString("props", "ReceivedOnExternalMedium", null,
                    this.ReceivedOnExternalMedium.ToString());
            if (this.PDI != null)
                xw.WriteElementString("props", "PDI", null, this.PDI.ToString());
            xw.WriteEndElement();
        }

        internal object Load(XmlReader xr)
        {
            // Precondition: the reader must be on a MessageInfo start tag in either the props or
            // the props13 namespace, otherwise ESerializerException is thrown.
            if (xr.NodeType != XmlNodeType.Element || xr.LocalName != "MessageInfo" ||
                (xr.NamespaceURI != BaseEDSerializer.NSManager.LookupNamespace("props13")
                 && xr.NamespaceURI != BaseEDSerializer.NSManager.LookupNamespace("props")))
                throw new ESerializerException("MessageInfo");
            // Children are matched by local name only, whatever their namespace. Unknown names are
            // ignored. The loop ends at the MessageInfo end tag.
            while (xr.Read())
            {
                if (xr.NodeType == XmlNodeType.Element)
                {
                    switch (xr.LocalName)
                    {
                        case "To":
                            // Repeated To elements add up in order, so one recipient per element
                            // is preserved.
                            if (To == null)
                                To = new List<string>();
                            To.Add(xr.ReadString());
                            break;
                        case "From":
                            this.From = xr.ReadString();
                            break;
                        case "MessageType":
                            this.MessageType = xr.ReadString();
                            break;
                        case "Priority":
                            this.Priority = xr.ReadString();
                            break;
                        case "MessageID":
                            this.MessageID = xr.ReadString();
                            break;
                        case "AppMessageID":
                            this.AppMessageID = xr.ReadString();
                            break;
                        case "CorrelationMessageID":
                            this.CorrelationMessageID = xr.ReadString();
                            break;
                        case "LegacyTransportFileName":
                            this.LegacyTransportFileName = xr.ReadString();
                            break;
                        case "CreateTime":
                            this.CreateTime = xr.ReadString();
                            break;
                        case "SendTime":
                            this.SendTime = xr.ReadString();
                            break;
                        case "ReceiveTime":
                            this.ReceiveTime = xr.ReadString();
                            break;
                        case "AcceptTime":
                            this.AcceptTime = xr.ReadString();
                            break;
                        case "AckRequest":
                            // Convert.ToBoolean accepts "true" and "false" in any case. Other text
                            // such as "1" throws FormatException.
                            this.AckRequest = Convert.ToBoolean(xr.ReadString());
                            break;
                        case "ReceivedOnExternalMedium":
                            this.ReceivedOnExternalMedium = xr.ReadString();
                            break;
                        case "PDI":
                            this.PDI = xr.ReadString();
                            break;
                    }
                }
                else if (xr.NodeType == XmlNodeType.EndElement)
                {
                    if (xr.LocalName == "MessageInfo")
                        break;
                }
            }
            return this;
        }
    }

    /// <summary>
    /// Класс для работы с АСП.
    /// </summary>
    public class AcknowledgementInfo13
    {
        /// <summary>
        /// -1 is written as-is if the type is never set.
        /// </summary>
        public int AcknowledgementType { get; set; } = -1;
        public string ResultCode { get; set; }
        public string ResultText { get; set; }

        internal void Save(XmlWriter xw)
        {
            xw.WriteStartElement("props", "AcknowledgementInfo", BaseEDSerializer.NSManager.LookupNamespace("props13"));
            // AcknowledgementType and ResultCode are always written. ResultText only appears when
            // it is not null.
            xw.WriteElementString("props", "AcknowledgementType", null, this.AcknowledgementType.ToString());
            xw.WriteElementString("props", "ResultCode", null, this.ResultCode);
            if (this.ResultText != null)
                xw.WriteElementString("props", "ResultText", null, this.ResultText);
            xw.WriteEndElement();

        }

        internal object Load(XmlReader xr)
        {
            // Unlike MessageInfo13.Load, only the props13 namespace is accepted here. A v1.2
            // AcknowledgementInfo that passes SoapEnvelope.ElementPreCheck therefore throws
            // ESerializerException.
            if (xr.NodeType != XmlNodeType.Element || xr.LocalName != "AcknowledgementInfo"
                || xr.NamespaceURI != BaseEDSerializer.NSManager.LookupNamespace("props13"))
                throw new ESerializerException(GetType().Name);
            while (xr.Read())
            {
                // Only element children in props13 are examined. Other nodes fall through to the
                // end-tag check.
                if (BaseEDSerializer.PreCheckElementXmlReader(xr, "props13"))
                {
                    switch (xr.LocalName)
                    {
                        case "AcknowledgementType":
                            // Convert.ToInt32 throws FormatException on non-numeric text,
                            // including an empty element.
                            AcknowledgementType = Convert.ToInt32(xr.ReadString());
                            break;
                        case "ResultCode":
                            ResultCode = xr.ReadString();
                            break;
                        case "ResultText":
                            ResultText = xr.ReadString();
                            break;
                    }
                }
                else if (xr.NodeType == XmlNodeType.EndElement)
                {
                    if (xr.LocalName == "AcknowledgementInfo")
                        break;
                }
            }
            return this;
        }
    }
    /// <summary>
    /// Класс для работы с информацией о серии (пачке документов). 
    /// Согласно новой редакции UFEBS 1.3.2 этот блок не используется.
    /// </summary>
    public class SequenceInfo13
    {
        public int SequenceNumber { get; set; }
        public string SequenceUIC { get; set; }
        public string SequenceDate { get; set; }

        internal void Save(XmlWriter xw)
        {
            xw.WriteStartElement("props", "SequenceInfo", BaseEDSerializer.NSManager.LookupNamespace("props13"));
            // SequenceNumber and SequenceDate are always written. SequenceUIC is written only when
            // it is non-empty.
            xw.WriteElementString("props", "SequenceNumber", null, this.SequenceNumber.ToString());
            xw.WriteElementString("props", "SequenceDate", null, this.SequenceDate);
            if (!string.IsNullOrEmpty(this.SequenceUIC))
                xw.WriteElementString("props", "SequenceUIC", null, this.SequenceUIC);
            xw.WriteEndElement();
        }

        internal object Load(XmlReader xr)
        {
            // Same precondition as AcknowledgementInfo13.Load: only a props13 SequenceInfo start
            // tag is accepted.
            if (xr.NodeType != XmlNodeType.Element || xr.LocalName != "SequenceInfo"
                || xr.NamespaceURI != BaseEDSerializer.NSManager.LookupNamespace("props13"))
                throw new ESerializerException(GetType().Name);
            while (xr.Read())
            {
                if (BaseEDSerializer.PreCheckElementXmlReader(xr, "props13"))
                {
                    switch (xr.LocalName)
                    {
                        case "SequenceNumber":
                            SequenceNumber = Convert.ToInt32(xr.ReadString());
                            break;
                        case "SequenceDate":
                            SequenceDate = xr.ReadString();
                            break;
                        case "SequenceUIC":
                            SequenceUIC = xr.ReadString();
                            break;
                    }
                }
                else if (xr.NodeType == XmlNodeType.EndElement)
                {
                    if (xr.LocalName == "SequenceInfo")
                        break;
                }
            }
            return this;
        }
    }

    /// <summary>
    /// Класс для работы с информацией об  электронном сообщении.
    /// </summary>
    public class DocInfo13
    {
        public string DocFormat { get; set; }
        public string DocType { get; set; }
        public string DocNo { get; set; }
        public string DocDate { get; set; }
        public string DocAuthor { get; set; }
        public string DocID { get; set; }

        internal void Save(XmlWriter xw)
        {
            xw.WriteStartElement("props", "DocInfo", BaseEDSerializer.NSManager.LookupNamespace("props13"));
            // DocFormat is always written. The other fields are skipped when empty.
            xw.WriteElementString("props", "DocFormat", null, this.DocFormat);
            if (!string.IsNullOrEmpty(this.DocType))
                xw.WriteElementString("props", "DocType", null, this.DocType);
            // DocNo, DocDate and DocAuthor are written together as attributes of one EDRefID
            // element, and only when DocNo is non-empty. Setting DocDate or DocAuthor alone
            // therefore writes nothing.
            if (!string.IsNullOrEmpty(this.DocNo))
            {
                xw.WriteStartElement("props", "EDRefID", BaseEDSerializer.NSManager.LookupNamespace("props13"));
                xw.WriteAttributeString("EDNo", this.DocNo);
                xw.WriteAttributeString("EDDate", this.DocDate);
                xw.WriteAttributeString("EDAuthor", this.DocAuthor);
                xw.WriteEndElement();
            }
            if (!string.IsNullOrEmpty(DocID))
                xw.WriteElementString("props", "DocID", null, this.DocID);
            xw.WriteEndElement();
        }

        internal object Load(XmlReader xr)
        {
            if (xr.NodeType != XmlNodeType.Element || xr.LocalName != "DocInfo"
                || xr.NamespaceURI != BaseEDSerializer.NSManager.LookupNamespace("props13"))
                throw new ESerializerException(GetType().Name);
            while (xr.Read())
            {
                if (xr.NodeType == XmlNodeType.Element)
                {
                    // This check stands apart from the if/else chain below. After ReadString the
                    // reader sits on the DocFormat end tag, whose name matches none of the
                    // following branches.
                    if (xr.LocalName == "DocFormat")
                        this.DocFormat = xr.ReadString();
                    if (xr.LocalName == "DocType")
                        this.DocType = xr.ReadString();
                    else if (xr.LocalName == "EDRefID")
                    {
                        // GetAttribute returns null for a missing attribute, so absent EDRefID
                        // attributes load as null.
                        this.DocNo = xr.GetAttribute("EDNo");
                        this.DocDate = xr.GetAttribute("EDDate");
                        this.DocAuthor = xr.GetAttribute("EDAuthor");
                    }
                    else if (xr.LocalName == "DocID")
                        this.DocID = xr.ReadString();
                }
                else if (xr.NodeType == XmlNodeType.EndElement)
                {
                    if (xr.LocalName == "DocInfo")
                        break;
                }
            }
            return this;
        }
    }

    /// <summary>
    /// Класс для работы с конвертом документа (СЭД).
    /// Structure of SoapEnvelope class:
    /// +--SoapEnvelope
    /// 	+---- MessageInfo13 Info
    /// 	+---- AcknowledgementInfo13 Acknowledgement (if present, Body is empty)
    /// 	+---- SequenceInfo13 Sequence (optional, in UFEBS 1.3.2 are deprecated)
    /// 	+---- DocInfo13 Doc
    /// 	+---- SigEnvelope SigEnvelopeBody
    /// </summary>
    public class SoapEnvelope
    {
        /// <summary>
        /// Defaults to code page 1251. Read replaces it with the encoding declared by the input, so
        /// a later Save writes in that encoding.
        /// </summary>
        public System.Text.Encoding encoding { get; private set; } = System.Text.Encoding.GetEncoding(1251);

        public SoapEnvelope() { }

        /// <param name="encoding">Устанавливает кодировку потока сериализации</param>
        public SoapEnvelope(System.Text.Encoding encoding)
        {
            this.encoding = encoding;
        }
        /// <summary>
        /// Конструктор для сборки конверта для соответствующего УФЭБС-1.2.1
        /// </summary>
        /// <param name="pMsgInfo">информационная часть</param>
        /// <param name="pDocInfo">информация о данных</param>
        /// <param name="pBody">тело конверта</param>
        public SoapEnvelope(MessageInfo13 pMsgInfo, DocInfo13 pDocInfo, SigEnvelope pBody)
        {
            // Assigns the field directly. This matches the property's effect, since streamBody is
            // still null at construction time.
            MessageInfo13 = pMsgInfo;
            DocInfo13 = pDocInfo;
            seBody = pBody;
        }

        /// <summary>
        /// Конструктор для кодирования АСП для УФЭБС-1.2.1
        /// </summary>
        /// <param name="pAckInfo13">информация об АСП</param>
        public SoapEnvelope(AcknowledgementInfo13 pAckInfo13)
        {
            // Only the acknowledgement is set. MessageInfo13 must still be assigned before Save,
            // which otherwise throws.
            AcknowledgementInfo13 = pAckInfo13;
        }

        public MessageInfo13 MessageInfo13 { get; set; }

        public AcknowledgementInfo13 AcknowledgementInfo13 { get; set; }
        
        public SequenceInfo13 SequenceInfo13 { get; set; }                 // тег SequenceInfo больше не используется.

        public DocInfo13 DocInfo13 { get; set; }

        // Внимание! Тело конверта может быть только одного типа.
        // Выбор - какие тип - определяется свойством.
        // во время выполнения свойств остальные обнуляются.
        // ================================================
        private SigEnvelope seBody = null;
        /// <summary>
        /// Setting this clears streamBody but leaves dcBody untouched. SaveBody checks seBody
        /// first, so it still wins over dcBody.
        /// </summary>
        public virtual SigEnvelope SigEnvelopeBody { 
            get { return seBody; }
            set
            {
                seBody = value;
                streamBody = null;
            }
        }

        private System.IO.Stream streamBody = null;
        /// <summary>
        /// Serves two roles. On save, its XML content is copied into env:Body. On read, if it is
        /// already set, the body's SigEnvelope is written into it instead of being parsed. Setting
        /// it clears seBody only.
        /// </summary>
        public virtual System.IO.Stream StreamBody { 
            get { return streamBody; }
            set
            {
                streamBody = value;
                seBody = null;
            }
        }

        private System.IO.Stream dcBody = null;
        /// <summary>
        /// Raw bytes for a dc:Object body. Setting it clears seBody but not streamBody, and
        /// SaveBody prefers streamBody.
        /// </summary>
        public System.IO.Stream DCBody { 
            get { return dcBody; }
            set
            {
                dcBody = value;
                seBody = null;
            }
        }

        /// <summary>
        /// The writer is never disposed. Save(XmlWriter) flushes it at the end so the output
        /// reaches pStream.
        /// </summary>
        public void Save(System.IO.Stream pStream)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Encoding = encoding;
            writerSettings.Indent = true;
            XmlWriter xw = XmlWriter.Create(pStream, writerSettings);
            Save(xw);
        }

        public virtual void Save(XmlWriter xw)
        {
            // Checks run in this order: MessageInfo13 must be set, then either an acknowledgement
            // or some body must exist, then an acknowledgement may not coexist with seBody or
            // streamBody. dcBody is not part of the last check.
            if (this.MessageInfo13 == null)
                throw new ObvezaUfebsException(Properties.Resources.obvezaUFEBSInfoPartNotSetException);
            if ((this.AcknowledgementInfo13 == null && seBody == null && streamBody == null && dcBody == null))
                throw new ObvezaUfebsException(Properties.Resources.obvezaUFEBSMessBodyNotSetException);
            if (this.AcknowledgementInfo13 != null && (seBody != null || streamBody != null))
                throw new ObvezaUfebsException(Properties.Resources.obvezaUFEBSOnlyOneCanBeSetException);

            // Header and Body pass a null namespace with the "env" prefix, so the prefix resolves
            // to the SOAP URI declared here.
            xw.WriteStartElement("env", "Envelope", BaseEDSerializer.NSManager.LookupNamespace("env"));
            xw.WriteStartElement("env", "Header", null);
            this.MessageInfo13.Save(xw);
            if (this.AcknowledgementInfo13 != null)
                this.AcknowledgementInfo13.Save(xw);
            if (this.SequenceInfo13 != null)
                this.SequenceInfo13.Save(xw);
            if (this.DocInfo13 != null)
                this.DocInfo13.Save(xw);
            xw.WriteEndElement();
            // env:Body is always written. With only an acknowledgement and no body source it stays
            // empty.
            SaveBody(xw);
            xw.WriteEndElement();
            xw.Flush();
        }

        private void SaveBody(XmlWriter xw)
        {
            // Only one source is used, in this precedence order: seBody, then streamBody, then
            // dcBody.
            xw.WriteStartElement("env", "Body", null);
            if (seBody != null)
                seBody.Save(xw);
            else
                if (streamBody != null)
                {
                    // streamBody is parsed from its current position without a rewind. Nodes are
                    // skipped up to the first sen:SigEnvelope start tag.
                    XmlTextReader reader = new XmlTextReader(streamBody);
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        if (BaseEDSerializer.PreCheckElementXmlReader(reader, "SigEnvelope", "sen")) break;
                    }
                    // Copies that element and its whole subtree, including default attributes,
                    // into the body.
                    xw.WriteNode(reader, true);
                }
                else
                    if (dcBody != null)
                    {
                        System.IO.BinaryReader br = new System.IO.BinaryReader(dcBody);
                        // The buffer is sized from Length and filled by a single Read from the
                        // current position. The bytes are written base64-encoded in a dc:Object
                        // element directly inside env:Body.
                        byte[] bytearr = new byte[dcBody.Length];
                        br.Read(bytearr, 0, bytearr.Length);
                        xw.WriteStartElement("dc", "Object", BaseEDSerializer.NSManager.LookupNamespace("dc"));
                        xw.WriteBase64(bytearr, 0, bytearr.Length);
                        xw.WriteEndElement();
                    }
            xw.WriteEndElement();
        }

        public object Read(System.IO.Stream pStream)
        {
            // Both convenience overloads read the body. Pass false to the two-argument forms to
            // load only the header.
            return Read(pStream, true);
        }

        public object Read(System.IO.Stream pStream, bool bReadObj)
        {
            System.Xml.XmlTextReader xr = new XmlTextReader(pStream);
            xr.XmlResolver = null;
            return Read(xr, bReadObj);
        }

        public object Read(XmlReader xr)
        {
            return Read(xr, true);
        }

        public virtual object Read(XmlReader xr, bool bReadObj)
        {
            // Header blocks are reset so a reused instance keeps nothing from a previous read.
            // seBody and streamBody are kept on purpose, because ReadBody uses them as targets.
            this.MessageInfo13 = null;
            this.AcknowledgementInfo13 = null;
            this.SequenceInfo13 = null;
            this.DocInfo13 = null;
            while (xr.Read())
            {
                if (xr.NodeType == XmlNodeType.XmlDeclaration)
                {
                    string strEncoding = xr.GetAttribute("encoding");
                    // A missing encoding attribute or "utf-8" gives UTF-8 without a byte order
                    // mark. Any other name goes to Encoding.GetEncoding, which throws for unknown
                    // names.
                    if (strEncoding == null || strEncoding.ToLower() == "utf-8")
                        encoding = new UTF8Encoding(false);
                    else
                        encoding = Encoding.GetEncoding(strEncoding);
                }
                else
                    if (xr.NodeType == XmlNodeType.Element)
                {
                    // Header block loaders consume input through their own end tags. With bReadObj
                    // false, body elements still arrive here but match no branch.
                    ReadElement(xr, bReadObj);
                }
                else if (xr.NodeType == XmlNodeType.EndElement)
                {
                    // Only the local name is compared, so the first end tag named Envelope in any
                    // namespace stops the loop.
                    if (xr.LocalName == "Envelope")
                        break;
                }
            }
            return this;
        }

        private void ReadElement(XmlReader xr, bool readObj)
        {
            // A fresh object is created for each block, so a repeated block replaces the earlier
            // one.
            if (ElementPreCheck(xr, "MessageInfo"))
            {
                this.MessageInfo13 = new MessageInfo13();
                this.MessageInfo13.Load(xr);
            }
            else if (ElementPreCheck(xr, "AcknowledgementInfo"))
            {
                this.AcknowledgementInfo13 = new AcknowledgementInfo13();
                this.AcknowledgementInfo13.Load(xr);
            }
            else if (ElementPreCheck(xr, "SequenceInfo"))
            {
                this.SequenceInfo13 = new SequenceInfo13();
                this.SequenceInfo13.Load(xr);
            }
            else if (ElementPreCheck(xr, "DocInfo"))
            {
                this.DocInfo13 = new DocInfo13();
                this.DocInfo13.Load(xr);
            }
            else if (xr.LocalName == "Body" && !xr.IsEmptyElement
                 && xr.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("env") && readObj)
            {
                // An empty env:Body is skipped, because there would be no SigEnvelope inside it to
                // read.
                ReadBody(xr);
            }
        }

        private void ReadBody(XmlReader xr)
        {
            if (streamBody != null)
            {
                // Advances from env:Body to the first sen:SigEnvelope start tag.
                while (xr.Read())
                {
                    if (BaseEDSerializer.PreCheckElementXmlReader(xr, "SigEnvelope", "sen")) break;
                }
                // The subtree is written to streamBody at its current position as a standalone
                // document in code page 1251. This happens regardless of the envelope's own
                // encoding.
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.Encoding = System.Text.Encoding.GetEncoding(1251);
                writerSettings.Indent = true;
                XmlWriter xw = XmlWriter.Create(streamBody, writerSettings);
                xw.WriteStartDocument();
                xw.WriteNode(xr, true);
                // Close finishes the writer. With the default CloseOutput of false, streamBody
                // itself stays open.
                xw.Close();
            }
            else
                if (seBody != null)
                seBody.Load(xr);
            else
            {
                seBody = new SigEnvelope();
                seBody.Load(xr);
            }
        }

        /// <summary>
        /// Matches on local name and either props namespace. Node type is not checked, because
        /// ReadElement only calls this for element nodes.
        /// </summary>
        private bool ElementPreCheck(XmlReader xr, string elementName)
        {
            return (xr.LocalName == elementName &&
                    (xr.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("props") ||
                     xr.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("props13")));
        }
    }
}
