/*
 * Maps an ED509IsoContainer to XML as FormatType and TerminalSessionNum attributes plus one
 * ISODocument text element, and reads the same parts back.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace syvelio.Ufebs
{
	/// <summary>
	/// Сериализация: Сервис-контейнер приложений
	/// </summary>
	public class ED509IsoContainerSerializer : TUfebsComponentSerializer<ED509IsoContainer>
	{
		public ED509IsoContainerSerializer(ED509IsoContainer iso_container) : base(iso_container)
		{

		}
		/// <summary>
		/// Unlike the other serializers here, no namespace check runs before the attributes are
		/// copied; an absent attribute sets its property to null.
		/// </summary>
		protected override void readAttributes(XmlReader reader)
		{
			UfebsComponent.FormatType = reader.GetAttribute("FormatType");
			UfebsComponent.TerminalSessionNum = reader.GetAttribute("TerminalSessionNum");
		}

		protected override void readElement(XmlReader reader)
		{
			// ReadString takes the element's text content; any other child name is ignored.
			if (reader.LocalName == "ISODocument")
			{
				UfebsComponent.ISODocument = reader.ReadString();
			}
		}

		protected override void writeAttributes(XmlWriter writer)
		{
			writer.WriteAttributeString("FormatType", UfebsComponent.FormatType);
			writer.WriteAttributeString("TerminalSessionNum", UfebsComponent.TerminalSessionNum);
		}

		protected override void writeElements(XmlWriter writer)
		{
			// The namespace argument is null, so the element's namespace comes from whatever the
			// ed prefix is bound to on the writer at that point.
			writer.WriteElementString("ed", "ISODocument", null, UfebsComponent.ISODocument);
		}
	}
}
