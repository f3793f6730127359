/*
 * Holds an in-memory XML tree in which each DocElement has a name, a string attribute map, and
 * either a text value or child elements grouped by name, but not both. Load fills an element from
 * an XmlReader positioned on its start tag, creating children through Elements.Create and
 * recursing into them. Save writes the same shape back through an XmlWriter.
 */
using System;
using obveza.Tools;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace beltatra.Stg.Config
{
	public class DocElement
	{
		private readonly string _name;
		public string Name { get { return _name; } }

		private string _value;
		public string Value { get { return _value; }
			set 
			{
				// A value can't be set once children exist, so Load throws here if text follows a
				// child element.
				if (_elements.Count != 0) throw new ObvezaApplicationException(Properties.Resources.DocElementCantSetInnerElement);
				_value = value; 
			} 
		}

		private DocElementDictionary _elements;
		public DocElementDictionary Elements { get { return _elements; } set
			{
				// A null or empty value still allows the children to be replaced.
				if (!string.IsNullOrEmpty(_value)) throw new ObvezaApplicationException(Properties.Resources.DocElementCantSetInnerElement);
				_elements = value; 
			} 
		}

		private readonly Dictionary<string, string> _attributes;             

		public DocElement(string parName)
		{
			_name = parName;
			_attributes = new Dictionary<string, string>();
			_elements = new DocElementDictionary();
		}

		public string this[string key]
		{
			get { return _attributes.ContainsKey(key) ? _attributes[key] : null; } 
			set { _attributes[key] = value; }
		}

		internal void Save(XmlWriter parWriter)
		{
			parWriter.WriteStartElement(null, _name, null);
			foreach (KeyValuePair<string, string> pair in _attributes)
				parWriter.WriteAttributeString(null, pair.Key, null, pair.Value);
			// Children win over text: when any child is present the value is not written. Children
			// are written grouped by name, so differently named siblings that were interleaved
			// come out regrouped.
			if (_elements.Count != 0)
			{
				foreach (KeyValuePair<string, List<DocElement>> pair in _elements)
					foreach (DocElement element in pair.Value)
						element.Save(parWriter);
			}
			else if (!string.IsNullOrEmpty(_value))
			{
				parWriter.WriteString(_value);
			}
			parWriter.WriteEndElement();
		}

		internal void Load(XmlReader parReader)
		{
			if (parReader.NodeType != XmlNodeType.Element && parReader.LocalName != _name)
				throw new ObvezaApplicationException(Properties.Resources.DocElementIncorrectCallLoadMethod);
			for (int i = 0; i < parReader.AttributeCount; i++)
			{
				parReader.MoveToAttribute(i);
				_attributes[parReader.Name] = parReader.Value;
			}
			// Moves the reader back from the last attribute to the element node, so IsEmptyElement
			// and the following Read see the element.
			parReader.MoveToElement();
			if (parReader.IsEmptyElement) return;
			while (parReader.Read())
			{
				// Each child's Load consumes that child's own end tag, so only this element's end
				// tag ends the loop.
				if (parReader.NodeType == XmlNodeType.EndElement && parReader.LocalName == Name) break;
				if (parReader.NodeType == XmlNodeType.Element)
				{
					if (!string.IsNullOrEmpty(parReader.LocalName)) Elements.Create(parReader.LocalName).Load(parReader);
				}
				else if (parReader.NodeType == XmlNodeType.Text)
				{
					// ReadString leaves the reader after the text, often on this element's end
					// tag, which the loop's next Read would otherwise skip.
					Value = parReader.ReadString();
					if (parReader.NodeType == XmlNodeType.EndElement && parReader.LocalName == Name) break;
				}
			}
		}
	}

	[Serializable]
	public class DocElementDictionary  : Dictionary<string, List<DocElement>>
	{
		public DocElementDictionary()
		{
		}

		protected DocElementDictionary(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public DocElement GetFirstOrCreate(string parKey)
		{
			if (ContainsKey(parKey)) return this[parKey].First();
			DocElement element = new DocElement(parKey);
			Add(parKey, element);
			return element;
		}

		public DocElement Create(string parKey)
		{
			DocElement element = new DocElement(parKey);
			Add(parKey, element);
			return element;
		}

		/// <summary>
		/// Appends to the key's list and creates the list on first use, unlike the base Add, which
		/// throws on an existing key.
		/// </summary>
		public void Add(string parKey, DocElement parValue)
		{
			if (ContainsKey(parKey)) { this[parKey].Add(parValue); return; }
			this[parKey] = new List<DocElement>();
			this[parKey].Add(parValue);
		}

		public new List<DocElement> this[string key]
		{
			// A missing key yields a new empty list that isn't stored, so adding to it leaves the
			// dictionary unchanged; use Add or Create instead.
			get { return ContainsKey(key) ? base[key] : new List<DocElement>(); }
			set { base[key] = value; }
		}
	}
}
