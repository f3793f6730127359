/*
 * Base class for the per-message parsers. It finds the Document element and reads the format from
 * its namespace, leaving the format check and the id lookup to subclasses. parse runs getFormat,
 * then checkFormat, then getTerminalSessionNumber, so a subclass reads the id only for a format it
 * has accepted.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	public abstract class Iso20022AttributesParser
	{
		/// <summary>
		/// Matches the standard ISO 20022 namespace head, such as urn:iso:std:iso:20022:tech:xsd:
		/// in urn:iso:std:iso:20022:tech:xsd:camt.056.001.08.
		/// </summary>
		private static readonly Regex XmlNsDelimiter = new Regex(@"\w{3}:\w{3}:\w{3}:\w{3}:\d{5}:\w{4}:\w{3}:");

		protected abstract void checkFormat(string format);

		protected abstract string getTerminalSessionNumber(XmlNodeList nodeList, string formatType);

		public IsoDocument parse(XmlNodeList nl)
		{
			var format_type_id = getFormat(nl);
			checkFormat(format_type_id);
			return new IsoDocument(format_type_id, getTerminalSessionNumber(nl, format_type_id));
		}

		public XmlNodeList findDocumentNodeList(XmlDocument isoXml)
		{
			// Document по умолчанию попадает без пространства имен
			// DocumentElement Https://msdn.microsoft.com/en-us/library/system.xml.xmldocument.documentelement%28v=vs.110%29.aspx
			var prefix = isoXml.DocumentElement!=null && isoXml.DocumentElement.Prefix != String.Empty ? isoXml.DocumentElement.Prefix + ":" : "";
			// The root's prefix is reused, so a prefixed message is searched for Document under
			// its qualified name.
			var nodeList = isoXml.GetElementsByTagName(prefix + "Document");

			if (nodeList == null || nodeList.Count == 0)
				throw new IsoDocumentException(Resource.beltatraCommIso20022MissingOrEmptyDocumentTag);

			return nodeList;
		}

		protected static string getFormat(XmlNodeList nl)
		{
			if (nl == null || nl.Count == 0 || nl[0].NamespaceURI == null || nl[0].NamespaceURI.Length <= 15)
				return null;
			return parseXmlNs(nl[0].NamespaceURI);
		}

		protected static string parseXmlNs(string str)
		{
			string[] nn = XmlNsDelimiter.Split(str);
			// Splitting around exactly one match leaves an empty head and the format tail. The
			// first 15 characters of the tail are kept, for example camt.056.001.08.
			return nn.Length == 2 ? nn[1].Substring(0, 15) : null;
		}

		/// <summary>
		/// Follows first children only, comparing local names so prefixes do not matter. Under the
		/// first child of Document, the first child must be element_name, and that element's first
		/// child must be child_node_name. Any other shape gives null.
		/// </summary>
		protected static string findTerminalSessionNum(XmlNodeList nl, string element_name, string child_node_name)
		{
			XmlNode node = nl[0].FirstChild;
			if (node == null)
				return null;

			// Document -> node
			node = node.FirstChild;
			if (node == null || node.LocalName != element_name)
				return null;

			// Document -> element_name -> node
			node = node.FirstChild;
			if (node == null || node.LocalName != child_node_name)
				return null;

			return node.InnerText;
		}
	}
}
