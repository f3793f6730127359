/*
 * Reads and writes a DocElement tree on a stream. Load builds Root from the document's top-level
 * element, and Save writes Root back, indented, in code page 1251.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace beltatra.Stg.Config
{
	public class DocManager
	{
		internal DocElement Root { get; private set; }

		public void Save(Stream parStream)
		{
			// If Load hasn't set Root, nothing is written.
			if (Root == null) return;
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Encoding = Encoding.GetEncoding(1251),
				Indent = true
			};
			using (XmlWriter writer = XmlWriter.Create(parStream, settings))
			{
				writer.WriteStartDocument();
				Root.Save(writer);
				writer.WriteEndDocument();
			}
		}

		public void Load(Stream parStream)
		{
			using (XmlReader reader = XmlReader.Create(parStream))
				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element) continue;
					Root = new DocElement(reader.LocalName);
					Root.Load(reader);
				}
		}
	}
}
