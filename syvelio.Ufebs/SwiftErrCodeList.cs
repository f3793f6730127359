/*
 * Defines one error entry for SwiftDocCtrlInfo, holding an SWIFTErrCode attribute and an optional
 * SWIFTErrAnnotation text element, together with the serializer that writes and reads both.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;
using System.Xml;

namespace syvelio.Ufebs
{
    [Component("SWIFTErrCodeList", typeof(SwiftErrCodeListSerializer))]
    public class SwiftErrCodeList : AUfebsComponent
    {
        public string SWIFTErrCode { get; set; }

        public string SWIFTErrAnnotation { get; set; }


        public SwiftErrCodeList()
            : base("SWIFTErrCodeList")
        {

        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SwiftErrCodeListSerializer(this);
        }
    }


    public class SwiftErrCodeListSerializer : TUfebsComponentSerializer<SwiftErrCodeList>
    {
        public SwiftErrCodeListSerializer(SwiftErrCodeList ufebs_component)
            : base(ufebs_component)
        {

        }


        protected override void writeAttributes(XmlWriter writer)
        {
            // SWIFTErrCode is written unconditionally.
            writer.WriteAttributeString("SWIFTErrCode", UfebsComponent.SWIFTErrCode);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // The annotation element is omitted when null and carries the ed namespace URI looked
            // up from BaseEDSerializer.NSManager.
            if (UfebsComponent.SWIFTErrAnnotation != null)
                writer.WriteElementString("ed", "SWIFTErrAnnotation", BaseEDSerializer.NSManager.LookupNamespace("ed"),
                    UfebsComponent.SWIFTErrAnnotation);
        }


        protected override void readAttributes(XmlReader reader)
        {
            // Throws ESerializerException with the tag name before any value is copied when the
            // element is outside the ed namespace.
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.SWIFTErrCode = reader.GetAttribute("SWIFTErrCode");

        }

        protected override void readElement(XmlReader reader)
        {
            // The NodeType test lets only a start element with that name trigger ReadString, not
            // an end tag or other node sharing the local name.
            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "SWIFTErrAnnotation")
            {
                UfebsComponent.SWIFTErrAnnotation = reader.ReadString();
            }
        }
    }
}
