/*
 * Maps an ED515 message between object and XML. Reading first checks that the element is in the
 * Esid namespace, then lets the base read the common attributes before adding EDReceiver and
 * SenderSWIFTBIC. Child elements are sent by local name to EDRefID or to the SWIFTDocCtrlInfo
 * list. Writing follows the same path and leaves out optional attributes that are null.
 */
using System.Collections.Generic;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    public class ED515 : Esid, IServiceOfficeClientEd
    {
        public string SenderSWIFTBIC { get; set; }
        /// <summary>
        /// Created up front so readElement can load into it in place and writeElements can save it
        /// without a null check.
        /// </summary>
        public EDRefID EDRefID { get; set; } = new EDRefID();
        public List<SwiftDocCtrlInfo> SWIFTDocCtrlInfo { get; set; } = new List<SwiftDocCtrlInfo>();

        public ED515()
        : base()
        => edType = DocTypes.ED515;

        protected override void clear()
        {
            // Only the list is emptied here; EDRefID keeps its instance and is overwritten by the
            // next load.
            SWIFTDocCtrlInfo.Clear();
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace(EsidNameSpaceAbbrev))
                throw new ESerializerException(edType.ToString());

            base.readAttributes(sr);
            EDReceiver = sr.Reader.GetAttribute("EDReceiver");
            SenderSWIFTBIC = sr.Reader.GetAttribute("SenderSWIFTBIC");
        }

        protected override void readElement(BaseEDSerializer sr)
        {
            // Children are matched by local name alone; any name outside these two cases is
            // skipped.
            switch (sr.Reader.LocalName)
            {
                case "EDRefID":
                    EDRefID.Load(sr);
                    break;
                case "SWIFTDocCtrlInfo":
                    SwiftDocCtrlInfo c = new SwiftDocCtrlInfo();
                    c.Load(sr);
                    SWIFTDocCtrlInfo.Add(c);
                    break;
            }
        }

        protected override void writeAttributes(BaseEDSerializer sr)
        {
            base.writeAttributes(sr);
            if (EDReceiver != null)
                sr.Writer.WriteAttributeString("EDReceiver", EDReceiver);
            if (SenderSWIFTBIC != null)
                sr.Writer.WriteAttributeString("SenderSWIFTBIC", SenderSWIFTBIC);

        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            EDRefID.Save(sr);
            foreach (SwiftDocCtrlInfo c in SWIFTDocCtrlInfo)
                c.Save(sr);
        }

    }
}
