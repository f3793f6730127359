/*
 * Reads and writes one component element. read checks that the reader is on the component's own
 * element, takes its attributes, calls clearElements, then passes each child element to
 * readElement until the matching end tag. write emits the start element with the "ed" prefix, then
 * the attributes, the child elements and the end tag.
 */
using System.Xml;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
	public abstract class AUfebsComponentSerializer
	{
		/// <summary>
		/// Prefix of the message namespace in the serializer's table.
		/// </summary>
		protected const string EsidNameSpaceAbbrev = "ed";

		internal abstract void read(XmlReader reader);
		internal abstract void write(XmlWriter writer, string ns);

		protected abstract void readAttributes(XmlReader reader);
		protected abstract void readElement(XmlReader reader);
		protected abstract void writeAttributes(XmlWriter writer);
		protected abstract void writeElements(XmlWriter writer);

		protected bool checkReaderNamespace(XmlReader reader, string ns_name)
		{
			// Compares against the shared NSManager table, not a table held by each serializer.
			return (reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace(ns_name));
		}

		protected virtual void clearElements(){}
	}

	public abstract class TUfebsComponentSerializer<T> : AUfebsComponentSerializer where T : AUfebsComponent
	{
		protected readonly T UfebsComponent;

		protected TUfebsComponentSerializer(T ufebs_component)
		{
			UfebsComponent = ufebs_component;
		}

		internal override void read(XmlReader reader)
		{
			if ((reader.NodeType == XmlNodeType.Element) &&
				(reader.LocalName == UfebsComponent.TagName))
			{
				this.readAttributes(reader);
			}
			else
			{
				// A reader on any other node or tag gets an ESerializerException carrying the
				// expected tag name.
				throw new ESerializerException(UfebsComponent.TagName);
			}
			
			this.clearElements();

			// An empty element such as <X/> has no end tag, so the loop over child elements is
			// skipped.
			if (!reader.IsEmptyElement)
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						this.readElement(reader);
					}
					else if ((reader.NodeType == XmlNodeType.EndElement) &&
						(reader.LocalName == UfebsComponent.TagName))
					{
						break;
					}
				}
			}
		}
		
		internal override void write(XmlWriter writer, string ns)
		{
			writer.WriteStartElement("ed", UfebsComponent.TagName, ns);
			this.writeAttributes(writer);
			this.writeElements(writer);
			writer.WriteEndElement();
		}
	}
}
