/*
 * Defines a child component with a single UIS attribute and no child elements, together with the
 * serializer that writes UIS and reads it back after checking the element's namespace.
 */
using obveza.Ufebs;
using System.Xml;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    /// <summary>
    /// nameof ties the XML tag to the class name, so renaming the class changes the tag, while
    /// ChangeSyvelioDirDataInfo still matches the literal text Counteragent.
    /// </summary>
    [Tag(nameof(Counteragent))]
    public class Counteragent : AUfebsComponent
    {
        public string UIS { get; set; }

        public Counteragent() : base(nameof(Counteragent))
        {

        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new CounteragentSerializer(this);
        }
    }


    public class CounteragentSerializer : TUfebsComponentSerializer<Counteragent>
    {
        public CounteragentSerializer(Counteragent ufebs_component)
            : base(ufebs_component)
        {

        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);
        }

        protected override void writeElements(XmlWriter writer)
        {

        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            // An absent UIS attribute sets UIS to null, yet writeAttributes writes it
            // unconditionally.
            UfebsComponent.UIS = reader.GetAttribute("UIS");
        }

        protected override void readElement(XmlReader reader)
        {

        }
    }
}
