/*
 * Maps an ED505 document to and from XML. The root carries EDNo, EDDate, EDAuthor and an optional
 * EDReceiver. Its children are one EDRefID followed by zero or more TSLCDocCtrlInfo entries. Each
 * entry holds a terminal session number, an optional control code and annotation, and zero or more
 * TSLCErrCodeList items, each an error code with an optional annotation. Both lists start as null
 * and are created only when their first item is read, so the writers test for null before looping
 * and an object with no entries writes none.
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
    public class ED505 : Esid
    {
        /// <summary>
        /// This stays null until a TSLCDocCtrlInfo element is read or the caller assigns a list.
        /// writeElements treats null as empty.
        /// </summary>
        public List<TslcDocCtrlInfo> TSLCDocCtrlInfo { get; set; }
        /// <summary>
        /// Starts as an empty EDRefID so writeElements can always save it. Reading swaps in a
        /// freshly loaded instance.
        /// </summary>
        public EDRefID EDRefID { get; set; } = new EDRefID();

        public ED505()
        {
            this.edType = DocTypes.Ed505;
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            // EDReceiver is the only optional root attribute and is omitted when null. On read, a
            // missing attribute comes back as null.
            if (EDReceiver != null)
                sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            // EDRefID is always written before the control-info entries, whatever order they were
            // read in.
            EDRefID.Save(sr);
            if (TSLCDocCtrlInfo != null)
                foreach (var i in TSLCDocCtrlInfo)
                    i.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // A root outside the ed namespace is rejected with ESerializerException naming the
            // document type. Child elements are then matched by local name alone.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            this.EDNo = sr.Reader.GetAttribute("EDNo");
            this.EDDate = sr.Reader.GetAttribute("EDDate");
            this.EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            this.EDReceiver = sr.Reader.GetAttribute("EDReceiver");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            if (sr.Reader.LocalName == "TSLCDocCtrlInfo")
            {
                // The list is created on the first entry. Three TSLCDocCtrlInfo elements yield a
                // list of three in document order; with none, the property stays null.
                if (TSLCDocCtrlInfo == null)
                    TSLCDocCtrlInfo = new List<TslcDocCtrlInfo>();
                var tslcDocCtrlInfo = new TslcDocCtrlInfo();
                tslcDocCtrlInfo.Load(sr);
                TSLCDocCtrlInfo.Add(tslcDocCtrlInfo);
                return;
            }

            if (sr.Reader.LocalName == "EDRefID")
                (this.EDRefID = new EDRefID()).Load(sr);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    // Контрольная информация по присланному документу (XSD)
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class TslcDocCtrlInfo : AUfebsComponent
    {
        public TslcDocCtrlInfo() : base("TSLCDocCtrlInfo") { }

        //Номер терминальной сессии.
        public string TerminalSessionNum { get; set; }
        //Код результата контроля.
        public string TSLCCtrlCode { get; set; }
        //Содержательное пояснение
        public string Annotation { get; set; }
        // Список ошибок контроля.
        public List<TslcErrCodeList> TSLCErrCodeList { get; set; }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new TslcDocCtrlInfoSerializer(this);
        }
    }

    class TslcDocCtrlInfoSerializer : TUfebsComponentSerializer<TslcDocCtrlInfo>
    {
        public TslcDocCtrlInfoSerializer(TslcDocCtrlInfo tslc_doc_ctrl_info) : base(tslc_doc_ctrl_info) { }

        protected override void readAttributes(XmlReader reader)
        {
            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
            UfebsComponent.TSLCCtrlCode = reader.GetAttribute("TSLCCtrlCode");
        }

        protected override void readElement(XmlReader reader)
        {
            if (reader.LocalName == "Annotation")
            {
                UfebsComponent.Annotation = reader.ReadString();
                return;
            }

            if (reader.LocalName == "TSLCErrCodeList")
            {
                // Uses the same lazy creation as the document itself, so TSLCErrCodeList stays
                // null when an entry has no error items.
                if (UfebsComponent.TSLCErrCodeList == null)
                    UfebsComponent.TSLCErrCodeList = new List<TslcErrCodeList>();
                TslcErrCodeList tslcErrCodeList = new TslcErrCodeList();
                tslcErrCodeList.Load(reader);
                UfebsComponent.TSLCErrCodeList.Add(tslcErrCodeList);
            }
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            // TerminalSessionNum is written even when null, while TSLCCtrlCode below is written
            // only when set.
            writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);

            if (UfebsComponent.TSLCCtrlCode != null)
                writer.WriteAttributeString("TSLCCtrlCode", UfebsComponent.TSLCCtrlCode);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // Annotation is written before the error items, and each is omitted when null.
            if (UfebsComponent.Annotation != null)
                writer.WriteElementString("ed", "Annotation", null, UfebsComponent.Annotation);

            if (UfebsComponent.TSLCErrCodeList != null)
                foreach (var i in UfebsComponent.TSLCErrCodeList)
                    i.Save(writer);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    // Список ошибок контроля (XSD)
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class TslcErrCodeList : AUfebsComponent
    {
        public TslcErrCodeList() : base("TSLCErrCodeList") { }

        //Код ошибки.
        public string TSLCErrCode { get; set; }
        //Пояснение к коду ошибки
        public string TSLCErrAnnotation { get; set; }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new TslcErrCodeListSerializer(this);
        }
    }

    class TslcErrCodeListSerializer : TUfebsComponentSerializer<TslcErrCodeList>
    {
        public TslcErrCodeListSerializer(TslcErrCodeList tslc_error_code_list) : base(tslc_error_code_list) { }

        protected override void readAttributes(XmlReader reader)
        {
            // Only the error code is an attribute; its annotation is read from a child element in
            // readElement.
            UfebsComponent.TSLCErrCode = reader.GetAttribute("TSLCErrCode");
        }

        protected override void readElement(XmlReader reader)
        {
            if (reader.LocalName == "TSLCErrAnnotation")
                UfebsComponent.TSLCErrAnnotation = reader.ReadString();
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            // The code is written even when null, while TSLCErrAnnotation below is emitted only
            // when set.
            writer.WriteAttributeString("TSLCErrCode", UfebsComponent.TSLCErrCode);
        }

        protected override void writeElements(XmlWriter writer)
        {
            if (UfebsComponent.TSLCErrAnnotation != null)
                writer.WriteElementString("ed", "TSLCErrAnnotation", null, UfebsComponent.TSLCErrAnnotation);
        }
    }
}
