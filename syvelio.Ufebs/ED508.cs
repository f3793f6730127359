/*
 * Maps an ED508 document to and from XML. The root carries EDNo, EDDate, EDAuthor and optional
 * EDReceiver and SenderSWIFTBIC. Its children are one EDRefID and zero or more SWIFTDocCtrlInfo
 * entries. Each entry holds a terminal session number, a control code, an annotation and a list of
 * SWIFTErrCodeList items, and builds a SwiftDocCtrlInfoSerializer for its own XML.
 */
using System.Collections.Generic;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    ////////////////////////////////////////////////////////////////////////////////////////////
    // Документ
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class ED508 : Esid, IServiceOfficeClientEd
    {
        public string SenderSWIFTBIC { get; set; }
        public EDRefID EDRefID { get; set; } = new EDRefID();
        public List<SwiftDocCtrlInfo> SWIFTDocCtrlInfo { get; set; } = new List<SwiftDocCtrlInfo>();

        public ED508()
        {
            this.edType = DocTypes.Ed508;
        }

        /// <summary>
        /// Overrides the base reset hook by emptying the control-info list only. EDRefID is not
        /// replaced here, and readElement loads into the instance already held.
        /// </summary>
        protected override void clear()
        {
            this.SWIFTDocCtrlInfo.Clear();
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", this.EDNo);
            sr.Writer.WriteAttributeString("EDDate", this.EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", this.EDAuthor);
            if (this.EDReceiver != null)
                sr.Writer.WriteAttributeString("EDReceiver", this.EDReceiver);
            // EDReceiver and SenderSWIFTBIC are omitted when null, while the three identifying
            // attributes are always written.
            if (this.SenderSWIFTBIC != null)
                sr.Writer.WriteAttributeString("SenderSWIFTBIC", this.SenderSWIFTBIC);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            this.EDRefID.Save(sr);
            foreach(var i in this.SWIFTDocCtrlInfo)
                i.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            // No namespace check is made on the root here; the namespace test is applied to each
            // child in readElement instead.
            this.EDNo = sr.Reader.GetAttribute("EDNo");
            this.EDDate = sr.Reader.GetAttribute("EDDate");
            this.EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            this.EDReceiver = sr.Reader.GetAttribute("EDReceiver");
            this.SenderSWIFTBIC = sr.Reader.GetAttribute("SenderSWIFTBIC");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // Both children must be in the namespace bound to the ed prefix. EDRefID is loaded
            // into the instance already held rather than into a new one.
            if ((sr.Reader.LocalName == "EDRefID") && (sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
                this.EDRefID.Load(sr);
             // Each matching SWIFTDocCtrlInfo is appended in document order. Without an early
             // return both name tests run for every child, but a name matches at most one of them.
             if ((sr.Reader.LocalName == "SWIFTDocCtrlInfo") && (sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
            {
                SwiftDocCtrlInfo swiftDocCtrlInfo = new SwiftDocCtrlInfo();
                swiftDocCtrlInfo.Load(sr);
                this.SWIFTDocCtrlInfo.Add(swiftDocCtrlInfo);
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    // Контрольная информация (XSD)
    /////////////////////////////////////////////////////////////////////////////////////////////
    public class SwiftDocCtrlInfo : AUfebsComponent
    {
        public SwiftDocCtrlInfo() : base("SWIFTDocCtrlInfo") { }

        //Номер терминальной сессии.
        public string TerminalSessionNum { get; set; }
        //Код результата контроля.
        public string SWIFTCtrlCode { get; set; }
        //Содержательное пояснение
        public string Annotation { get; set; }
        //Список ошибок контроля
        public List<SwiftErrCodeList> SWIFTErrCodeList { get; set; } = new List<SwiftErrCodeList>();

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SwiftDocCtrlInfoSerializer(this);
        }
    }
}
