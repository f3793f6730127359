/*
 * Reads and writes ED541 with the header attributes, an optional EDReceiver, single PartInfo,
 * InitialED and EDRefID children, and a repeatable EDRequisiteList. An element outside the Esid
 * namespace throws when its attributes are read, while child elements from other namespaces are
 * skipped. Each single child is created fresh when it is met, so a later duplicate replaces the
 * earlier one, while list entries are appended in document order.
 */
using System.Collections.Generic;
using obveza.Ufebs.Serialization;
using obveza.Ufebs;

namespace syvelio.Ufebs
{
    public class ED541 : Esid
    {
        public PartInfo PartInfo { get; set; }
        public List<EDRequisiteList> EDRequisiteList { get; set; } = new List<EDRequisiteList>();

        /// <summary>
        /// Gives null when PartInfo is unset instead of throwing.
        /// </summary>
        public string PartInfoString => PartInfo?.ToString();
        public InitialED InitialED { get; set; }
        public EDRefID EDRefID { get; set; }

        public ED541() : base() => edType = obveza.Ufebs.Enums.DocTypes.ED541;

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString("EDNo", EDNo);
            sr.Writer.WriteAttributeString("EDDate", EDDate);
            sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
            if (EDReceiver != null)
                sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);
        }
        protected override void writeElements(BaseEDSerializer sr)
        {
            // Elements come out as PartInfo, InitialED, the requisite lists, then EDRefID; any
            // single child that is unset is left out.
            PartInfo?.Save(sr);
            InitialED?.Save(sr);
            if (EDRequisiteList != null)
                foreach (var edr in EDRequisiteList) edr.Save(sr);
            EDRefID?.Save(sr);
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
                throw new ESerializerException(edType.ToString());
            EDNo = sr.Reader.GetAttribute("EDNo");
            EDDate = sr.Reader.GetAttribute("EDDate");
            EDAuthor = sr.Reader.GetAttribute("EDAuthor");
            // EDReceiver becomes null when the attribute is absent, and writeAttributes then omits
            // it.
            EDReceiver = sr.Reader.GetAttribute("EDReceiver");
        }
        protected override void readElement(BaseEDSerializer sr)
        {
            // A child from another namespace returns here without touching any property, unlike
            // readAttributes, which throws.
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev)) return;
            switch (sr.Reader.LocalName)
            {
                case "InitialED":
                    InitialED = new InitialED(); 
                    InitialED.Load(sr);
                    break;
                case "PartInfo": 
                    PartInfo = new PartInfo();  
                    PartInfo.Load(sr);
                    break;
                case "EDRequisiteList":
                    var edr = new EDRequisiteList(); 
                    edr.Load(sr);
                    EDRequisiteList.Add(edr);
                    break;
                case "EDRefID":
                    EDRefID = new EDRefID();
                    EDRefID.Load(sr);
                    break;
            }
        }
    }
}
