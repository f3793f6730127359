/*
 * Serializes a SwiftDocCtrlInfo as a TerminalSessionNum attribute, an optional SWIFTCtrlCode
 * attribute, an optional Annotation text element and a list of SwiftErrCodeList children, each
 * child saving and loading itself. Reading checks the ed namespace and copies the attributes.
 * readElement then sets Annotation or appends error entries by local name.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace syvelio.Ufebs
{
    public class SwiftDocCtrlInfoSerializer : TUfebsComponentSerializer<SwiftDocCtrlInfo>
    {
        public SwiftDocCtrlInfoSerializer(SwiftDocCtrlInfo iso_doc_ctrl_info)
            : base(iso_doc_ctrl_info)
        {

        }

        protected override void writeAttributes(XmlWriter writer)
        {

            writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);

            // SWIFTCtrlCode is omitted when null, and GetAttribute gives null for a missing
            // attribute, so its absence survives a round trip.
            if (UfebsComponent.SWIFTCtrlCode != null)
                writer.WriteAttributeString("SWIFTCtrlCode", UfebsComponent.SWIFTCtrlCode);


        }

        protected override void writeElements(XmlWriter writer)
        {
            // Annotation is written before the error list, and its namespace URI is passed
            // explicitly from BaseEDSerializer.NSManager rather than left to the writer's prefix
            // binding.
            if (UfebsComponent.Annotation != null)
                writer.WriteElementString("ed", "Annotation", BaseEDSerializer.NSManager.LookupNamespace("ed"),
                    UfebsComponent.Annotation);

            foreach (var ctrl_info in UfebsComponent.SWIFTErrCodeList)
            {
                ctrl_info.Save(writer);
            }
        }


        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
            UfebsComponent.SWIFTCtrlCode = reader.GetAttribute("SWIFTCtrlCode");



        }

        /// <summary>
        /// Only the error list is emptied here; Annotation changes only when readElement meets an
        /// Annotation element.
        /// </summary>
        protected override void clearElements()
        {
            UfebsComponent.SWIFTErrCodeList.Clear();
        }

        protected override void readElement(XmlReader reader)
        {

            if (reader.LocalName == "Annotation")
            {
                UfebsComponent.Annotation = reader.ReadString();
            }

            // Each SWIFTErrCodeList element becomes a new entry appended in document order.
            if (reader.LocalName == "SWIFTErrCodeList")
            {
                var ctrl_info = new SwiftErrCodeList();
                ctrl_info.Load(reader);
                UfebsComponent.SWIFTErrCodeList.Add(ctrl_info);
            }


        }
    }



}
