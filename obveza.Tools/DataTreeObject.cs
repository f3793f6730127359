using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using obveza.Tools.Properties;

namespace obveza.Tools
{
	/// <summary>
	/// A tree of named nodes whose root node carries the root element name.
	/// </summary>
	public class DataTreeObject : PersistentObject
	{
		public class Node
		{
			protected string strName;
			protected List<Node> lstChildren;

			internal Node( string name )
			{
				strName = name;
			}

			internal Node( string name, string value )
			{
				strName = name;
				Value = value;
			}

			internal string Name => strName;

			internal string Value { get; set; }

			internal List<Node> Nodes => lstChildren;

			/// <summary>
			/// A node that has no children is a leaf, even if its child list is empty.
			/// </summary>
			internal bool Leaf => lstChildren == null || lstChildren.Count == 0;

			/// <summary>
			/// Доступ к директивам
			/// </summary>
			internal Node this[string name] {
				get {
					if (lstChildren != null) {
						foreach (var node in lstChildren) {
							if (node.Name == name)
								return node;
						}
					}

					return null;
				}
			}

			internal void AddNode( Node node )
			{
				if (lstChildren == null) {
					lstChildren = new List<Node>();
				}

				// Replaces a child with the same name, moving the new one to the end. The (name,
				// value) overload below appends without this check, so it can create duplicate
				// names.
				var existingNode = this[node.Name];
				if (existingNode != null) {
					lstChildren.Remove( existingNode );
				}

				lstChildren.Add( node );
			}

			internal void AddNode( string name, string value )
			{
				var node = new Node( name, value );
				if (lstChildren == null) {
					lstChildren = new List<Node>();
				}
				lstChildren.Add( node );
			}


			internal void Clear()
			{
				lstChildren?.Clear();
			}

			/// <summary>
			/// Имена дочерних конечных узлов
			/// </summary>
			internal string[] GetChildrenNames()
			{
				if (lstChildren == null || lstChildren.Count == 0) {
					return new string[0];
				}

				var list = new List<string>();
				foreach (var node in lstChildren) {
					if (node.Leaf)
						list.Add( node.Name );
				}

				return list.ToArray();
			}

		} // class Node


		/// <summary>
		/// Корневой узел
		/// </summary>
		protected Node nodeRoot;

		public DataTreeObject( string Name ) : base( Name )
		{
			// The root node has the same name as the root element.
			nodeRoot = new Node( Name );
		}

		/// <summary>
		/// Объект пуст ? 
		/// </summary>
		internal bool Empty => nodeRoot.Leaf;

		/// <summary>
		/// Обращение к директиве
		/// </summary>
		public string this[string path] {
			get {
				string[] directives = SplitPath( path );

				Node currentNode = nodeRoot;
				// Идем по ветви дерева до искомого узла
				foreach (var directive in directives) {
					// GetNode searches the whole subtree depth-first, and the node itself counts
					// as a match. A path segment can therefore find a node at any depth below the
					// previous one, not only a direct child.
					currentNode = GetNode( currentNode, directive );
					if (currentNode == null)
						return null; // и возвращаем просто NULL, когда не находим директиву.
				}


				return currentNode.Value; // Возвращаем значение конечного узла
			}

			set {
				string[] directives = SplitPath( path );

				// Идем по ветви дерева до искомого узла
				Node parentNode = nodeRoot;
				// Missing segments are created along the way. Assigning null to a missing path
				// first creates the path and then removes the last node.
				Node currentNode = nodeRoot;
				foreach (var directive in directives) {
					parentNode = currentNode;
					currentNode = GetNode( parentNode, directive );

					// Не нашли - создаем узел
					if (currentNode == null) {
						currentNode = new Node( directive );
						parentNode.AddNode( currentNode );
					} // if
				} // foreach

				// Устанавливаем значение конечной директиве
				// При установке значения NULL - удаляем директиву
				if (value != null)
					currentNode.Value = value;
				else
					parentNode.Nodes.Remove( currentNode );
			}
		} // this[]

		/// <summary>
		/// Возвращает ссылку на искомый узел. Если не нашли - NULL
		/// </summary>
		private Node GetNode( Node parent, string name )
		{
			Node result = null;

			// Нашли
			if (parent.Name == name)
				return parent;

			// Ищем в детях
			if (parent.Nodes != null) {
				foreach (Node node in parent.Nodes) {
					if ((result = GetNode( node, name )) != null)
						break;
				}
			} // if

			// Не нашли
			return result;

		} // GetNode

		/// <summary>
		/// Разбивает путь на составляющие
		/// </summary>
		private string[] SplitPath( string path )
		{
			// Проверяем путь
			path = path.Trim( ' ', '\\', '/', '\t', '\n', '\r' );
			// Leading and trailing separators and whitespace are trimmed, so a path of only "/"
			// becomes empty and throws.
			if (string.IsNullOrEmpty( path )) {
				throw new ArgumentNullException( "path", Resource.beltatraCfgEmptyPathToNodeException );
			}

			// Both slash kinds separate segments. "a//b" yields an empty middle segment.
			return path.Split( '/', '\\' );
		}

		/// <summary>
		/// Массив имен узлов по указанному пути
		/// </summary>
		internal string[] GetNames( string path )
		{
			// Директивы (пути в дерево)
			string[] directives = SplitPath( path );
			// Идем по ветви дерева до искомого узла
			Node currentNode = nodeRoot;
			foreach (var directive in directives) {
				currentNode = GetNode( currentNode, directive );
				if (currentNode == null) {
					return new string[0]; // Возвращаем пустой массив
				}
			}

			// Only the names of leaf children are returned. Child nodes that have children of
			// their own are left out.
			return currentNode.GetChildrenNames();
		}

		/// <summary>
		/// Сериализовать объект в файл
		/// </summary>
		public override void Save( Stream fs, string hash )
		{
			XmlWriterSettings xs = new XmlWriterSettings {
				Encoding = System.Text.Encoding.GetEncoding( 1251 ),
				ConformanceLevel = ConformanceLevel.Document,
				Indent = true
			};
			XmlWriter xw = XmlWriter.Create( fs, xs );
			xw.WriteStartDocument();

			// корневая директива
			xw.WriteStartElement( RootName );
			// An empty hash is also left out, so a hash-less serialization is used when hashing.
			if (!string.IsNullOrEmpty( hash ))
				xw.WriteAttributeString( "hash", hash );

			// Записываем каждый узел конфигурации
			SaveNodes( xw, nodeRoot.Nodes );

			xw.WriteEndDocument();
			// Closing the writer flushes the output. XmlWriter.Create does not close the caller's
			// stream by default.
			xw.Close();
		} // Save

		/// <summary>
		/// Сериализует дочерние узлы в Xml
		/// </summary>
		private void SaveNodes( XmlWriter xw, List<Node> nodes )
		{
			if (nodes != null) {
				foreach (Node childNode in nodes) {
					// Sections to XML
					xw.WriteStartElement( childNode.Name );

					if (childNode.Leaf) {
						// A leaf with a null value is written as an empty element, and ReadNode
						// reads that back with a null value. The Value of a node that has children
						// is not written.
						xw.WriteString( string.IsNullOrEmpty( childNode.Value ) ? "" : childNode.Value );
					} else {
						SaveNodes( xw, childNode.Nodes );
					}

					xw.WriteEndElement(); // </section>
				}
			}
		} // SaveNodes


		/// <summary>
		/// Десериализуем объект из файла
		/// </summary>
		public override void Load( Stream fs, out string hash )
		{
			// If the root element has no hash attribute, GetAttribute returns null, so the
			// placeholder here stays only when there is no element at all.
			hash = "unspecified";

			XmlReaderSettings rs = new XmlReaderSettings();
			rs.IgnoreWhitespace = true;
			XmlReader xr = XmlReader.Create( fs, rs );

			while (xr.Read()) {
				if (xr.NodeType == XmlNodeType.Element) {
					hash = xr.GetAttribute( "hash" );
					// ReadNode consumes the whole element subtree, so this loop only meets
					// top-level elements.
					nodeRoot = ReadNode( xr );
				}
			}

			// The root name is taken from the file, replacing the name given to the constructor.
			RootName = nodeRoot.Name;
			xr.Close();
		} // Load()

		/// <summary>
		/// Читает узлы
		/// </summary>
		private Node ReadNode( XmlReader xr )
		{
			// Текущий узел - первый элемент в считанном наборе
			if (xr.NodeType != XmlNodeType.Element) {
				throw new ArgumentException( Resource.beltatraCfgNotElementReadingException );
			}

			Node node = new Node( xr.Name );

			if (!xr.IsEmptyElement) {
				while (xr.Read()) {
					if (xr.NodeType == XmlNodeType.Text) {
						// ReadContentAsString leaves the reader on the node after the text. The
						// loop ends when that node is this element's end tag. Whitespace-only text
						// never arrives here because IgnoreWhitespace is set.
						node.Value = xr.ReadContentAsString();
						if (xr.NodeType != XmlNodeType.EndElement)
							continue;
						else
							break;
					} else if (xr.NodeType == XmlNodeType.Element) {
						Node childNode = ReadNode( xr );
						// Same-named siblings replace each other, so the last one in the file
						// wins.
						node.AddNode( childNode );
					} else if (xr.NodeType == XmlNodeType.EndElement) {
						break;
					} // if
				} // while
			} // if

			return node;
		} // ()
	} // class
} // namespace
