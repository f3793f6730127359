using System;
using System.IO;
using System.Xml;

using beltatra.Cfg.Helpers;

namespace beltatra.Stg
{
    /// <summary>
    /// Класс из описания хранилища формирует исходные данные для формы настроек,
    /// для формирования интерфейса объекта хранения.
    /// </summary>
    public class StorageDescription
    {
        /// <summary>
        /// Описание колонки хранилища
        /// </summary>
        public struct StorageColumnDescription
        {
            public string Name { get; }
            public string Description { get; }
            public string Type { get; }
            public int Length { get; }
            public bool IsIndexed { get; }

            /// <summary>
            /// Прочитать описание колонки из XML-ноды
            /// </summary>
            /// <param name="node">нода с описанием колонки</param>
            public StorageColumnDescription(XmlNode node)
            {
                // A missing attribute gives an empty string, never null, so Length below can read
                // length.Length safely.
                Name = GetAttributeValue(node, @"name");
                Description = GetAttributeValue(node, @"desc");
                string length = GetAttributeValue(node, @"length");
                // A non-numeric length value throws FormatException; a missing one becomes 0.
                Length = length.Length > 0 ? Convert.ToInt32(length) : 0;
                Type = GetAttributeValue(node, @"type");
                // Only the exact text "yes" marks a column as indexed.
                IsIndexed = GetAttributeValue(node, @"index") == "yes";
            }
        }

        public string NickName { get; } // for file name, registry name etc
        public string DefaultName { get; } // name by default
        public string EnglishName { get; } // name in english by default
        public StorageColumnDescription[] ColumnDescriptions { get; }
        public beltatra.Cfg.EnumTypes.StorageType Type { get; }
        public string Directory { get; }

        /// <summary>
        /// Создать экземпляр StorageDescription
        /// </summary>
        /// <param name="xdoc">XML-документ с описанием хранилищ</param>
        /// <param name="nickName">nickname описуемого хранилища</param>
        /// <exception cref="StorageException">Когда описание хранилища не найдено.</exception>
        public static StorageDescription Create(XmlDocument xdoc, string nickName)
        {
            // nickName is inserted into an XPath expression as it is, so it must be a valid
            // element name.
            XmlNode descriptionXmlNode = xdoc.SelectSingleNode(String.Format(@"/Storages/{0}", nickName));
            if (descriptionXmlNode == null)
                throw new StorageException(String.Format(Properties.Resources.StorageDescriptionCantFind, nickName));
            // An absolute path is used, so the query finds the columns by document position, not
            // relative to the node just found.
            XmlNodeList columnXmlNodes = descriptionXmlNode.SelectNodes(String.Format(@"/Storages/{0}/column", nickName));
            if (columnXmlNodes == null ||
                columnXmlNodes.Count == 0)
                throw new StorageException(String.Format(Properties.Resources.StorageDescriptionCantFind, nickName));
            return new StorageDescription(nickName, descriptionXmlNode, columnXmlNodes);
        }

        /// <summary>
        /// Leaves every other property null, including ColumnDescriptions.
        /// </summary>
        internal StorageDescription(string nickName)
        {
            NickName = nickName;
        }

        private StorageDescription(string nickName, XmlNode descriptionXmlNode, XmlNodeList columnXmlnodes)
        {
            // nickname
            NickName = nickName;

            // name by default
            DefaultName = GetAttributeValue(descriptionXmlNode, @"name");

            EnglishName = GetAttributeValue(descriptionXmlNode, @"lname");

            // type is file or dbms
            Type = GetAttributeValue(descriptionXmlNode, @"type") == "file" ? Cfg.EnumTypes.StorageType.File : Cfg.EnumTypes.StorageType.DBMS;

            // directory with storage files
            string dir = GetAttributeValue(descriptionXmlNode, @"dir");
            // A missing dir attribute falls back to the nickname as the folder name under the
            // common storage directory.
            if (dir == string.Empty)
                dir = nickName;
            Directory = Path.Combine(Directories.Common.Stg, dir);

            // read storage columns
            ColumnDescriptions = new StorageColumnDescription[columnXmlnodes.Count];
            for (int i = 0; i < columnXmlnodes.Count; i++)
            {
                ColumnDescriptions[i] = new StorageColumnDescription(columnXmlnodes[i]);
            }
        }

        /// <summary>
        /// Вернуть значение атрибута ноды
        /// </summary>
        /// <remarks>Если атрибут не содержится, вернуть пустую строку</remarks>
        private static string GetAttributeValue(XmlNode node, string attrname)
        {
			if (node.Attributes == null)
				return string.Empty;
        	var attribute = node.Attributes[attrname];
            return attribute == null ? string.Empty : attribute.Value;
        }
    }
}
