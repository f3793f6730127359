/*
 * Maps an ED507 document to and from XML. The root carries EDNo, EDDate, EDAuthor and optional
 * EDReceiver and SenderSWIFTBIC. Its children are one EDRefID and zero or more ISODocCtrlInfo
 * entries. Each entry holds a terminal session number, an optional ISO control code and
 * annotation, and zero or more ISOErrCodeList items, each an error code with an optional
 * annotation. Unlike ED505, the lists here start empty rather than null, so reading appends
 * straight into them and the document writes its entries without a null test.
 */
using System.Collections.Generic;
using System.Xml;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    ////////////////////////////////////////////////////////////////////////////////////////////
    // Документ
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class ED507 : Esid, IServiceOfficeClientEd
    {
        public string SenderSWIFTBIC { get; set; }
        /// <summary>
        /// Starts as an empty EDRefID so writeElements can save it without a null check. Reading
        /// replaces it with the loaded instance.
        /// </summary>
        public EDRefID EDRefID { get; set; } = new EDRefID();
        /// <summary>
        /// Created empty along with the object, so readElement can Add without creating the list
        /// first.
        /// </summary>
        public List<IsoDocCtrlInfo> ISODocCtrlInfo { get; set; } = new List<IsoDocCtrlInfo>();

        public ED507()
        {
            this.edType = DocTypes.Ed507;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            // EDReceiver and SenderSWIFTBIC are written only when set. A missing attribute reads
            // back as null, so absent values round-trip.
            if (EDReceiver != null)
                sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);
            if (SenderSWIFTBIC != null)
                sr.Writer.WriteAttributeString("SenderSWIFTBIC", SenderSWIFTBIC);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            // EDRefID is always written before the control-info entries.
            EDRefID.Save(sr);
            foreach (var i in ISODocCtrlInfo)
                i.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // A root outside the ed namespace stops loading with ESerializerException naming the
            // document type. Children are matched by local name only.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            this.EDNo = sr.Reader.GetAttribute("EDNo");
            this.EDDate = sr.Reader.GetAttribute("EDDate");
            this.EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            this.EDReceiver = sr.Reader.GetAttribute("EDReceiver");
            this.SenderSWIFTBIC = sr.Reader.GetAttribute("SenderSWIFTBIC");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // Entries are appended in document order, and the return skips the EDRefID test once
            // an entry has been loaded.
            if (sr.Reader.LocalName == "ISODocCtrlInfo")
            {
                var isDocCtrlInfo = new IsoDocCtrlInfo();
                isDocCtrlInfo.Load(sr);
                this.ISODocCtrlInfo.Add(isDocCtrlInfo);
                return;
            }

            if (sr.Reader.LocalName == "EDRefID")
                (this.EDRefID = new EDRefID()).Load(sr);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    // Контрольная информация (XSD)
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class IsoDocCtrlInfo : AUfebsComponent
    {
        public IsoDocCtrlInfo() : base("ISODocCtrlInfo") { }

        //Номер терминальной сессии.
        public string TerminalSessionNum { get; set; }
        //Код результата контроля.
        public string ISOCtrlCode { get; set; }
        //Содержательное пояснение
        public string Annotation { get; set; }
        //Список ошибок контроля
        public List<IsoErrCodeList> ISOErrCodeList { get; set; } = new List<IsoErrCodeList>();

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new IsoDocCtrlInfoSerializer(this);
        }
    }

    public class IsoDocCtrlInfoSerializer : TUfebsComponentSerializer<IsoDocCtrlInfo>
    {
        public IsoDocCtrlInfoSerializer(IsoDocCtrlInfo iso_doc_ctrl_info) : base(iso_doc_ctrl_info) { }
        
        protected override void writeAttributes(XmlWriter writer)
        {
            // TerminalSessionNum is written unconditionally, while ISOCtrlCode is omitted when
            // null.
            writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);

            if (UfebsComponent.ISOCtrlCode != null)
                writer.WriteAttributeString("ISOCtrlCode", UfebsComponent.ISOCtrlCode);
        }

        protected override void writeElements(XmlWriter writer)
        {
            if (UfebsComponent.Annotation != null)
                writer.WriteElementString("ed", "Annotation", null, UfebsComponent.Annotation);

            // The null test still matters because the public setter lets a caller assign null. In
            // that case no error items are written.
            if (UfebsComponent.ISOErrCodeList != null)
                foreach (var i in UfebsComponent.ISOErrCodeList)
                    i.Save(writer);
        }

        protected override void readAttributes(XmlReader reader)
        {
            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
            UfebsComponent.ISOCtrlCode = reader.GetAttribute("ISOCtrlCode");
        }

        protected override void readElement(XmlReader reader)
        {
            if (reader.LocalName == "Annotation")
            {
                UfebsComponent.Annotation = reader.ReadString();
                return;
            }

            // Each error item is loaded from the same reader and appended in document order to the
            // list created with the component.
            if (reader.LocalName == "ISOErrCodeList")
            {
                IsoErrCodeList isoErrCodeList = new IsoErrCodeList();
                isoErrCodeList.Load(reader);
                UfebsComponent.ISOErrCodeList.Add(isoErrCodeList);
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    // Список ошибок контроля (XSD)
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class IsoErrCodeList : AUfebsComponent
    {
        public IsoErrCodeList() : base("ISOErrCodeList") { }

        //Код ошибки.
        public string ISOErrCode { get; set; }
        //Пояснение к коду ошибки
        public string ISOErrAnnotation { get; set; }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new IsoErrCodeListSerializer(this);
        }
    }

    public class IsoErrCodeListSerializer : TUfebsComponentSerializer<IsoErrCodeList>
    {
        public IsoErrCodeListSerializer(IsoErrCodeList iso_error_code_list) : base(iso_error_code_list) { }

        protected override void readAttributes(XmlReader reader)
        {
            // The error code is the only attribute; its annotation comes from a child element
            // handled in readElement.
            UfebsComponent.ISOErrCode = reader.GetAttribute("ISOErrCode");
        }

        protected override void readElement(XmlReader reader)
        {
            if (reader.LocalName == "ISOErrAnnotation")
                UfebsComponent.ISOErrAnnotation = reader.ReadString();
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("ISOErrCode", UfebsComponent.ISOErrCode);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // The annotation element appears only when set, whereas ISOErrCode above is written
            // even when null.
            if (UfebsComponent.ISOErrAnnotation != null)
                writer.WriteElementString("ed", "ISOErrAnnotation", null, UfebsComponent.ISOErrAnnotation);
        }
    }
}
