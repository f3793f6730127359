/*
 * Defines a component with a single TSLCTypeNo attribute and no child elements, plus the
 * serializer that writes the attribute and reads it back after the ed namespace check.
 */
using obveza.Ufebs;
using System.Xml;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    /// <summary>
    /// The Tag attribute and the base constructor carry the same tag as two separate literals, so
    /// both must change together.
    /// </summary>
    [Tag("TSLCTypeList")]
    public class TslcTypeList : AUfebsComponent
    {
        public string TSLCTypeNo { get; set; }

        public TslcTypeList() : base("TSLCTypeList")
        {

        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new TslcTypeListSerializer(this);
        }
    }


    public class TslcTypeListSerializer : TUfebsComponentSerializer<TslcTypeList>
    {
        public TslcTypeListSerializer(TslcTypeList ufebs_component)
            : base(ufebs_component)
        {

        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);
            // A missing attribute leaves TSLCTypeNo null, yet writeAttributes writes it
            // unconditionally.
            UfebsComponent.TSLCTypeNo = reader.GetAttribute("TSLCTypeNo");
        }

        protected override void readElement(XmlReader reader)
        {
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("TSLCTypeNo", UfebsComponent.TSLCTypeNo);
        }

        protected override void writeElements(XmlWriter writer)
        {
        }
    }
}
